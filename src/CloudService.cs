/*
 * Sits between the game and the iCloud backend held in Cloud. Start registers it in Collector and
 * creates the backend, Initialize subscribes the backend's callbacks, and On_Initialized sets the
 * ready flag and requests saved game data. Write and Request methods act only once that flag is
 * set. Incoming values are merged so they can only raise local progress: higher scores, coins and
 * ranks replace local ones, and cloud purchases unlock items but never lock them.
 */
using UnityEngine;

public class CloudService : MonoBehaviour {

    /// <summary>
    /// Set only by On_Initialized or the public setter; every Write and Request method does nothing
    /// while it is false.
    /// </summary>
    private bool isInitialized;
    private INTERFACE_Cloud Cloud;
	void Start () {
        Collector.CloudComponent = this;
        Cloud = new Cloud_IOS();
	}

    /// <summary>
    /// Needs Start to have run first, since Cloud is created there.
    /// </summary>
    public void Initialize()
    {
        Cloud.Initialize();
    }

    public bool IsInitialized
    {
        get{return isInitialized;}
        set{isInitialized = value;}
    }

    public void Write_Highscore()
    {
        if (isInitialized)
        {
            Cloud.Save_Higscore(Collector.GameComponent.gameData.GetHighscore());
        }
    }

    public void Write_Coins()
    {
        if (isInitialized)
        {
            Cloud.Save_Coins(Collector.GameComponent.gameData.coins);
        }
    }

    public void Write_Ranks()
    {
        if (isInitialized)
        {
            // Rank slots 0 to 8 follow this fixed order, which matches the hero indexes
            // On_Rank_Recieved receives from the backend. ranks needs at least nine entries.
            Cloud.Save_Rank_Bridge(Collector.GameComponent.gameData.ranks[0]);
            Cloud.Save_Rank_WWII(Collector.GameComponent.gameData.ranks[1]);
            Cloud.Save_Rank_Prison(Collector.GameComponent.gameData.ranks[2]);
            Cloud.Save_Rank_SWAT(Collector.GameComponent.gameData.ranks[3]);
            Cloud.Save_Rank_Zombies(Collector.GameComponent.gameData.ranks[4]);
            Cloud.Save_Rank_Haloween(Collector.GameComponent.gameData.ranks[5]);
            Cloud.Save_Rank_PPAP(Collector.GameComponent.gameData.ranks[6]);
            Cloud.Save_Rank_Tramp(Collector.GameComponent.gameData.ranks[7]);
            Cloud.Save_Rank_China(Collector.GameComponent.gameData.ranks[8]);
		}
    }

    public void Write_Purchases()
    {
        if (isInitialized)
        {
            Cloud.Save_Unlocking_Ads(Collector.GameComponent.gameData.isAdsPurchased);
            Cloud.Save_Unlocking_WWII(!Collector.StoreComponent.Nazi_item.isLocked);
            Cloud.Save_Unlocking_Prison(!Collector.StoreComponent.Prison_item.isLocked);
            Cloud.Save_Unlocking_SWAT(!Collector.StoreComponent.Swat_item.isLocked);
            Cloud.Save_Unlocking_Zombies(!Collector.StoreComponent.Zombie_item.isLocked);
        }
    }

    public void Request_GameData()
    {
        if (isInitialized)
        {
            // Each call only sends a request. Values come back later through the backend's data
            // callback into the On_..._Recieved methods.
            Cloud.Load_Highscore();
            Cloud.Load_Coins();
            Cloud.Load_Rank_Bridge();
            Cloud.Load_Rank_WWII();
            Cloud.Load_Rank_Prison();
            Cloud.Load_Rank_SWAT();
            Cloud.Load_Rank_Zombies();
            Cloud.Load_Rank_Haloween();
            Cloud.Load_Rank_PPAP();
            Cloud.Load_Rank_Tramp();
            Cloud.Load_Rank_China();
        }
    }

    public void Request_Purchasing_Data()
    {
        if (isInitialized)
        {
            Cloud.Load_Unlocking_WWII();
            Cloud.Load_Unlocking_Prison();
            Cloud.Load_Unlocking_SWAT();
            Cloud.Load_Unlocking_Zombies();
            Cloud.Load_Unlocking_Ads();
        }
    }

    public void On_Initialized()
    {
        isInitialized = true;
        Request_GameData();
    }

    public void On_Initialize_Failed()
    {
        // Only reports the failure to the player. isInitialized stays false, so all later writes
        // and requests are skipped.
        Collector.InfoServiceComponent.Create_Informer(Cloud.Get_Cloud_Name() + " initialize failed", true);

    }

    /// <summary>
    /// Local 100 and cloud 150 stores 150, while cloud 80 is ignored. Each threshold check is
    /// independent and strictly greater, so one large value can set several achievement flags; none
    /// are cleared here.
    /// </summary>
    public void On_Highscore_Recieved(int value)
    {
        if (value > Collector.GameComponent.gameData.GetHighscore())
        {
            Collector.GameComponent.gameData.SetHighscore(value);
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_6)
                Collector.GameComponent.gameData.achievement_phenomenon = true;
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_5)
                Collector.GameComponent.gameData.achievement_notAHuman = true;
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_4)
                Collector.GameComponent.gameData.achievement_alphaMale = true;
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_3)
                Collector.GameComponent.gameData.achievement_rushFighter = true;
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_2)
                Collector.GameComponent.gameData.achievement_superhero = true;
            if (value > Collector.AchievementsComponent.scoresForCommonAchievement_1)
                Collector.GameComponent.gameData.achievement_karateKid = true;
        }
    }

    public void On_Coins_Recieved(int value)
    {
        // Any positive cloud balance marks the first-launch prize as taken, even when that balance
        // is below the local one and is not applied.
        if(value>0)
            Collector.GameComponent.gameData.gotFirstlaunchPrize = true;

        if (value > Collector.GameComponent.gameData.coins)
        {
            Collector.GameComponent.gameData.coins = value;
            // The displayed count is refreshed only in the Store and Gameplay states; in any other
            // state the value is just stored.
            if (Collector.GameComponent.gameState == GameState.Store)
            {

                Collector.GameComponent.GameData_RefreshCoins();

            }
            else if (Collector.GameComponent.gameState == GameState.Gameplay)
            {
                Collector.GameplayComponent.Initiate_RefreshCoins();
            }
        }

    }

    public void On_Rank_Recieved(int hero_id,int rank)
    {
        // Keeps the higher of the local and cloud rank for that hero index.
        if (rank > Collector.GameComponent.GameData_Rank_Read(hero_id))
        {
            Collector.GameComponent.GameData_Rank_Write(hero_id, rank);
        }
    }

    public void On_Purchasing_Recieved(int hero_id, bool isPurchased)
    {
        // A false flag is ignored, so cloud data can unlock but never re-lock anything. Ids 1 to 4
        // and 6 to 9 are store items, 5 is the ads purchase, and other ids do nothing.
        if (isPurchased)
        {


            switch (hero_id)
            {

                case 1:
                    if (Collector.StoreComponent.Nazi_item.isLocked)
                        Collector.StoreComponent.Nazi_item.Unlock();
                    break;
                case 2:
                    if (Collector.StoreComponent.Prison_item.isLocked)
                        Collector.StoreComponent.Prison_item.Unlock();
                    break;
                case 3:
                    if (Collector.StoreComponent.Swat_item.isLocked)
                        Collector.StoreComponent.Swat_item.Unlock();
                    break;
                case 4:
                    if (Collector.StoreComponent.Zombie_item.isLocked)
                        Collector.StoreComponent.Zombie_item.Unlock();
                    break;
                case 5:
                    if (!Collector.GameComponent.gameData.isAdsPurchased)
                        Collector.GameComponent.gameData.isAdsPurchased = true;
                    break;
                case 6:
                    if (Collector.StoreComponent.Haloween_Item.isLocked)
                        Collector.StoreComponent.Haloween_Item.Unlock();
                    break;
                case 7:
                    if (Collector.StoreComponent.PPAP_Item.isLocked)
                        Collector.StoreComponent.PPAP_Item.Unlock();
                    break;
                case 8:
                    if (Collector.StoreComponent.Tramp_Item.isLocked)
                        Collector.StoreComponent.Tramp_Item.Unlock();
                    break;
                case 9:
                    if (Collector.StoreComponent.China_Item.isLocked)
                        Collector.StoreComponent.China_Item.Unlock();
                    break;
            }
        }
    }

    /// <summary>
    /// Writes zeros and false straight to the backend without checking isInitialized, so Start must
    /// already have created Cloud.
    /// </summary>
    public void Clear_Cloud_Data()
    {
        Cloud.Save_Coins(0);
        Cloud.Save_Higscore(0);
        Cloud.Save_Rank_Bridge(0);
        Cloud.Save_Rank_WWII(0);
        Cloud.Save_Rank_Prison(0);
        Cloud.Save_Rank_SWAT(0);
        Cloud.Save_Rank_Zombies(0);
        Cloud.Save_Rank_Haloween(0);
        Cloud.Save_Rank_PPAP(0);
        Cloud.Save_Rank_Tramp(0);
        Cloud.Save_Rank_China(0);

        Cloud.Save_Unlocking_WWII(false);
        Cloud.Save_Unlocking_Prison(false);
        Cloud.Save_Unlocking_SWAT(false);
        Cloud.Save_Unlocking_Zombies(false);
        Cloud.Save_Unlocking_Ads(false);
    }
}
