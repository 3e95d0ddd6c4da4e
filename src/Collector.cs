/// <summary>
/// Where the scene's components find each other. Each component puts itself here in its Start.
/// </summary>
public static class Collector
{
    public static Game GameComponent;
    public static Gameplay GameplayComponent;
    public static Store StoreComponent;
    public static Sound soundComponent;
    public static InfoService InfoServiceComponent;
    public static UIProcess UIProcessComponent;
    public static AdsService adsServiceComponent;
    public static Achievements AchievementsComponent;
    public static BillingService BillingComponent;
    public static CloudService CloudComponent;
    public static GameService GameServiceComponent;
    public static BonusService BonusComponent;
    public static AnaliticsService analiticsService;
}
