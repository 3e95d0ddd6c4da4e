/// <summary>
/// Contract for money purchases: activation and restoring, prices, store messages, and one purchase
/// call per product, with coin packs also consumed.
/// </summary>
public interface INTERFACE_Billing
{
    void Activate();
    void Restore_Purchases();

    float Get_NoAds_Price();
    float Get_CoinPack_Price(CoinPack pack);

    void Message_Deferred(string title, string message);
    void Message_Purchasing_Failed(string title, string message);

    void Purchase_WWII();
    void Purchase_Prison();
    void Purchase_SWAT();
    void Purchase_Zombies();
    void Purchase_Ads();
    void Purchase_Coins(CoinPack pack);
    void Consume_Coins(CoinPack pack);
}
