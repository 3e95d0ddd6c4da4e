/// <summary>
/// Products bought with money: four hero worlds and the ads purchase.
/// </summary>
public enum Product
{
    WWII
    , Prison
    , SWAT
    , Zombies
    , Ads
}
