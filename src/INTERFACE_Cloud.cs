/// <summary>
/// Cloud save contract: Initialize, then one Save and one Load for each stored value. The values
/// are the highscore, the coins, a rank for each of the nine heroes, and an unlock flag for each of
/// the five Product values. Load methods return nothing, so a loaded value has to reach the game by
/// a path of the implementation's own, not through this interface.
/// </summary>
public interface INTERFACE_Cloud
{
    void Initialize();
    string Get_Cloud_Name();

    void Save_Higscore(int value);
    void Save_Coins(int value);
    void Save_Rank_Bridge(int value);
    void Save_Rank_WWII(int value);
    void Save_Rank_Prison(int value);
    void Save_Rank_SWAT(int value);
    void Save_Rank_Zombies(int value);
    void Save_Rank_Haloween(int value);
    void Save_Rank_PPAP(int value);
    void Save_Rank_Tramp(int value);
    void Save_Rank_China(int value);
    void Save_Unlocking_WWII(bool isUnlocked);
    void Save_Unlocking_Prison(bool isUnlocked);
    void Save_Unlocking_SWAT(bool isUnlocked);
    void Save_Unlocking_Zombies(bool isUnlocked);
    void Save_Unlocking_Ads(bool isUnlocked);

    void Load_Highscore();
    void Load_Coins();
    void Load_Rank_Bridge();
    void Load_Rank_WWII();
    void Load_Rank_Prison();
    void Load_Rank_SWAT();
    void Load_Rank_Zombies();
    void Load_Rank_Haloween();
    void Load_Rank_PPAP();
    void Load_Rank_Tramp();
    void Load_Rank_China();
    void Load_Unlocking_WWII();
    void Load_Unlocking_Prison();
    void Load_Unlocking_SWAT();
    void Load_Unlocking_Zombies();
    void Load_Unlocking_Ads();
}
