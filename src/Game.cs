/*
 * Keeps the player's progress in a serializable GameData object and switches between the store and
 * gameplay screens around it. Start loads the data from the main save file, falls back to the
 * backup and then to defaults, increments the launch count and registers this component in the
 * shared Collector. The reward coroutines and other components reach the data through Collector.
 * Every save method first copies the store's unlock state into the data and then writes it with
 * BinaryFormatter; the full save also pushes coins, high score, ranks and purchases to the cloud
 * component. Coin changes reach the screen through Refresh_Coins_UI, which picks the label to
 * update from gameState.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds everything written to the save files. BinaryFormatter stores every field, private ones
/// included. The loader's binder rejects other types, so any field added here must be a primitive,
/// string, DateTime, StoreWeapon, Character, GameData or an array of these; any other type makes
/// loading fall back to the backup or to defaults.
/// </summary>
[System.Serializable]
public class GameData
{
    public string name = "Edit it, and you'll lose everything!";
    public StoreWeapon[] weapon;
    /// <summary>
    /// One flag per store item, indexed by item position. GameData_Save_Purchases overwrites it
    /// from the store before every save. With the default size of ten, only indices 0 to 9 exist.
    /// </summary>
    public bool[] purchasingItem = new bool[10];
    /// <summary>
    /// Best rank per hero id, ten slots; GameData_Rank_Write only ever raises an entry.
    /// </summary>
    public int[] ranks = new int[10];

    /// <summary>
    /// Per-hero loadouts, each a weapon name and a kit number. The loader creates all nine together
    /// whenever the loaded data has no weapon array.
    /// </summary>
    public Character bridgeCharacter;
    public Character naziCharacter;
    public Character prisonCharacter;
    public Character swatCharacter;
    public Character zombieCharacter;
    public Character trampCharacter;
    public Character chinaCharacter;
    public Character ppapCharacter;
    public Character haloweenCharacter;

    /// <summary>
    /// Integer score kept apart from the text-backed value that GetHighscore reads. Leaderboard
    /// posting uses GetHighscore, not this field.
    /// </summary>
    public int hightScore = 10;
    /// <summary>
    /// High score stored as decimal text. Only SetHighscore and DefaultSettings write it, and
    /// GetHighscore parses it back.
    /// </summary>
    private string newHighScore;

    public int coins = 3;
    public bool isSoundEnabled;
    public bool isMusicEnabled;

    public bool isPresentAwarded;
    public DateTime timeOfGettingPrize;

    public int launches;
    public bool isAppRated;
    public int rateLaunch;

    /// <summary>
    /// Changed only by Increase_Kills_For_Prize and Clean_Kills_For_Prize. Being private, it is
    /// saved and loaded with the rest but is not readable from outside.
    /// </summary>
    private int killsForPrize;
    private int prizeKillsLimit;

    public bool isAdsRewardWaiting;

    public int countOfFacebookPosts;
    //ачивки
    public bool achievement_karateKid;
    public bool achievement_superhero;
    public bool achievement_rushFighter;
    public bool achievement_alphaMale;
    public bool achievement_notAHuman;
    public bool achievement_phenomenon;
    public bool gotFirstlaunchPrize;

    public bool isAdsPurchased; 

    public void SetHighscore(int _value)
    {
        newHighScore = _value.ToString();
    }

    /// <summary>
    /// int.TryParse leaves 0 when the text is null or not a number, so a fresh object whose
    /// newHighScore was never set reads as 0.
    /// </summary>
    public int GetHighscore()
    {
        int hightscore = 0;
        int.TryParse(newHighScore, out hightscore);
        return hightscore;
    }

    public void Increase_Kills_For_Prize(int amountOfKills)
    {
        killsForPrize +=amountOfKills;
    }

    public void Clean_Kills_For_Prize()
    {
        killsForPrize = 0;
    }

    public void Purchase(int item)
    {
        // Throws IndexOutOfRangeException for an index outside the array; with the default array
        // that means anything outside 0 to 9.
        purchasingItem[item] = true;
    }

    /// <summary>
    /// Resets progress and settings for a newly created save. The weapon array, the characters,
    /// name and any purchase flags other than item 0 are left as they are; the loader fills the
    /// weapon array and characters afterwards.
    /// </summary>
    public void DefaultSettings()
    {
        launches = 0;
        rateLaunch = 1;
        isAdsPurchased = false;
        isAppRated = false;
        prizeKillsLimit = 2000;
        killsForPrize = 0;
        isPresentAwarded = false;
        // Today's midnight minus 23 hours, which is 01:00 of the previous day. For example, on day
        // D the value becomes D−1 at 01:00.
        timeOfGettingPrize = (DateTime.Today - new TimeSpan(23, 0, 0));
        
        Purchase(0);

        newHighScore = "0";
        // With newHighScore at "0" and this at 10, a brand-new save always meets Start's reset
        // check (0 < 10), so both end at 0 on the first launch.
        hightScore = 10;
        coins = 0;
        isSoundEnabled = true;
        isMusicEnabled = true;
        countOfFacebookPosts = 0;

        for (int i = 0; i < ranks.Length; i++)
        {
            ranks[i] = 0;
        }


        gotFirstlaunchPrize = false;

        achievement_karateKid = false;
        achievement_superhero = false;
        achievement_rushFighter = false;
        achievement_alphaMale = false;
        achievement_notAHuman = false;
        achievement_phenomenon = false;
    }

    /// <summary>
    /// Writes the high score text, coins, sound and music settings and the indices of purchased
    /// items to the Unity console; it changes nothing.
    /// </summary>
    public void Echo()
    {
        Debug.Log(@"\=======================");
        Debug.Log("Highscore: " + newHighScore);
        Debug.Log("Coins: " + coins);
        Debug.Log("Sound: " + isSoundEnabled);
        Debug.Log("Music: " + isMusicEnabled);
        Debug.Log(@"\---------------");
        Debug.Log("Purchasing items: ");

        for (int i = 0; i < purchasingItem.Length; i++)
        {
            if (purchasingItem[i])
            {
                Debug.Log("Item " + i + " purchased");

            }
        }
        Debug.Log(@"\=======================");
    }


    /// <summary>
    /// Replaces the loadout with a fresh one using the same values the loader assigns ("pen", kit
    /// 25), discarding any saved selection for this hero.
    /// </summary>
    public void Force_CreateDataForPPAP()
    {
        ppapCharacter = new Character();
        ppapCharacter.selectedWeapon = "pen";
        ppapCharacter.kit_number = 25;
    }

    /// <summary>
    /// Same as the method above for the other hero: a fresh loadout with "backbone" and kit 31.
    /// </summary>
    public void Force_CreateDataForHaloween()
    {
        haloweenCharacter = new Character();
        haloweenCharacter.selectedWeapon = "backbone";
        haloweenCharacter.kit_number = 31;
    }
}

/// <summary>
/// Store entry kept in GameData.weapon. The loader copies Game.weapon into loaded data that has no
/// weapon array.
/// </summary>
[System.Serializable]
public class StoreWeapon
{
    public string name;
    public bool isLocked;
    public bool isPurchased;
}

[System.Serializable]
public class Character
{
    public string selectedWeapon;
    public int kit_number;
}


public class Game : MonoBehaviour
{
    /// <summary>
    /// Private store/gameplay flags, created in Start and flipped by StartGameFromStore.
    /// </summary>
    private Game.State state;
    /// <summary>
    /// Decides which coin label Refresh_Coins_UI updates. ScreenStore and ScreenGameplay set it.
    /// </summary>
    public GameState gameState;

    public bool neetToRestorePurchases;

    public GameData gameData;
    /// <summary>
    /// Appended to Application.persistentDataPath, with the leading slash acting as separator. This
    /// is the main save: every save method except the backup writes it, and the loader reads it
    /// first.
    /// </summary>
    private string savePath = "/f_00916s.dat";
    /// <summary>
    /// Written only by GameData_BackupGameData. Read only when the main file is missing or fails to
    /// load.
    /// </summary>
    private string backupPath = "/f_00916b.dat";

    public int amountOfCoinsForPrize = 10;
    /// <summary>
    /// Number of coins that Reward_Coins_After_Crash adds, one every 0.1 s.
    /// </summary>
    public int amountOfCoinsForVideo;

    private int scoresPerKill = 1;
    public int ScoresPerKill  {
        get { return scoresPerKill; }
        set { scoresPerKill = value; } }

    public InputControl input;

    public Camera StoreCamera;
    public GameObject Store;
    public StoreItem selectedHero;
    public Store StoreComponent;

    /// <summary>
    /// Inspector-set defaults. The loader assigns this array by reference to data lacking one, so
    /// both then point to the same array.
    /// </summary>
    public StoreWeapon[] weapon;


    public Camera GameplayCamera;
    public GameObject Gameplay;
    public Gameplay GameplayComponent;


    /// <summary>
    /// Set by the first StartGameFromStore, so the level is built once and every later start only
    /// restarts it.
    /// </summary>
    public bool isLevelLoaded;

    
    /// <summary>
    /// Public transition requests consumed by CallbackChangeScreen; each is cleared after its
    /// branch runs.
    /// </summary>
    public bool from_Store_To_Gameplay;
    public bool from_Gameplay_ToStore;

    public int intervalOfPrizeInHours;


    /// <summary>
    /// Rolling buffer of the last eight characters passed to CheckSecretKey.
    /// </summary>
    private string codekey = string.Empty;
    public GameObject SecretConsole;


    public bool dev_ShowStartOnRebriefing;
    public bool dev_ShowMedalOnRebriefing;

	// Use this for initialization
	void Start ()
    {
        Application.targetFrameRate = 60;

        state = new State();
        // Must run before anything reads gameData. If both files fail, the load returns a
        // default-filled object.
        gameData = GameData_LoadGameData();

        Debug.Log("highscore "+gameData.GetHighscore());
        Debug.Log("old "+gameData.hightScore);

        // The string-backed score is reset to 0 once, when it is below the int field. The int
        // field is then cleared, so a score below it on a later launch is kept.
        if (gameData.GetHighscore() < gameData.hightScore)
        {
            gameData.SetHighscore(0);
            gameData.hightScore = 0;
        }

        // Counted after the reset check. Start writes nothing, so the new count reaches disk only
        // at the next save.
        gameData.launches++;


        // Registers this instance. The reward coroutines reach the data through
        // Collector.GameComponent rather than through this.
        Collector.GameComponent = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
        input.Update();
        if (Input.GetKeyDown(KeyCode.I)){ if (Collector.GameplayComponent != null) for (int i = 0; i < 10; i++) Collector.GameplayComponent.Initiate_AddScore(); }
        if (Input.GetKeyDown(KeyCode.O)){ if (Collector.GameplayComponent != null) for (int i = 0; i < 100; i++) Collector.GameplayComponent.Initiate_AddScore(); }
	}

    void OnApplicationPause(bool paused)
    {
    }


	public void Pause() {
		Debug.Log("Success!!!");
	}


    // <---------------------Обновить монетки----------------------> //
    public void Refresh_Coins_UI()
    {
        // Store updates the store label, gameplay hands off to the gameplay component, and
        // rebriefing writes the gameplay coin text directly in the same "+N@" form. Any other
        // state updates nothing.
        switch (gameState)
        {
            case (GameState.Store): GameData_RefreshCoins(); break;
            case (GameState.Gameplay): Collector.GameplayComponent.Initiate_RefreshCoins(); break;
            case (GameState.Rebriefing): Collector.GameplayComponent.textCoins.text = "+" + gameData.coins + "@"; break;
        }
    }
    // <--------------------1. После рекламы--------------------> //

    public void Reward_Coins_After_Crash()
    {
        // Only starts the coroutine; the call returns before any coin is added.
        StartCoroutine(Reward_Coins_After_Crash_Coroutine(amountOfCoinsForVideo));
    }

    public void Reward_FirstLaunch_Prize_Coins()
    {
        // The flag is set and saved at once, before counting adds any coins, so a second call or a
        // relaunch does nothing even if counting is cut short.
        if(!gameData.gotFirstlaunchPrize)
        {
            // Fast mode adds 30 per step over 25 steps: 750 coins in about 1 s + 25 × 0.05 s =
            // 2.25 s.
            StartCoroutine(Reward_Prize_Coins_Coroutine(25,true));
            gameData.gotFirstlaunchPrize = true;
            GameData_SaveGameData();
        }
    }


    private System.Collections.IEnumerator Reward_Coins_After_Crash_Coroutine(int coins)
    {
        int coinsLeft = coins;

        // One coin per tick, each with a label refresh and a count sound: 10 coins take ten ticks,
        // about one second. With zero coins it skips straight to the end and still saves.
        while (coinsLeft > 0)
        {
            Collector.GameComponent.gameData.coins++;
            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
            coinsLeft--;
            yield return new WaitForSeconds(0.1f);
        }

        // Cleared only after the last coin. Then both the main save (with cloud writes) and the
        // backup are written, so both files hold the final total.
        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
        Collector.soundComponent.Play_Coin_Get();

        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
        
    }

    /// <summary>
    /// Waits a second before counting. In fast mode each step adds 30 instead of 1, so coins is a
    /// step count: 5 steps in fast mode give 150.
    /// </summary>
    public System.Collections.IEnumerator Reward_Prize_Coins_Coroutine(int coins, bool fast = false)
    {
        int coinsLeft = coins;
        yield return new WaitForSeconds(1f);

        while (coinsLeft > 0)
        {
            if(fast)
                Collector.GameComponent.gameData.coins+=30;
            else
                Collector.GameComponent.gameData.coins++;

            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
            coinsLeft--;
            yield return new WaitForSeconds(0.05f);
        }

        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
        Collector.soundComponent.Play_Coin_Get();

        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();

    }

    /// <summary>
    /// Each step adds 100, so coins is again a step count: 3 steps give 300 coins over about 0.15
    /// s.
    /// </summary>
    public System.Collections.IEnumerator Reward_NoAds_Coins_Coroutine(int coins)
    {
        int coinsLeft = coins;

        while (coinsLeft > 0)
        {
            Collector.GameComponent.gameData.coins+=100;
            Collector.GameComponent.Refresh_Coins_UI();
            Collector.soundComponent.Play_Coin_Counting();
            coinsLeft--;
            yield return new WaitForSeconds(0.05f);
        }

        Collector.GameComponent.gameData.isAdsRewardWaiting = false;
        Collector.soundComponent.Play_Coin_Get();

        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();

    }

    // <--------------------2. После рассказов--------------------> //

    public void CallbackChangeScreen()
    {
        // The store-to-gameplay request is cleared even when StartGameFromStore does nothing for
        // lack of a selected hero. The two flags are checked independently, so one call can run
        // both transitions.
        if (from_Store_To_Gameplay) 
        { 
            StartGameFromStore();
            from_Store_To_Gameplay = false;
        }
        if (from_Gameplay_ToStore)
        {
            ScreenGameplayHide();
            ScreenStore();
            from_Gameplay_ToStore = false;
        }

    }


    // <------------------- Ранги ----------------------->

    public void GameData_Ranks_Echo()
    {
        for (int i = 0; i < gameData.ranks.Length; i++)
        {
            Debug.Log("ranks["+i+"] = "+gameData.ranks[i]);
        }
    }

    public void GameData_Rank_Write( int hero_id, int rank )
    {
        // Keeps the best rank. With 3 stored, writing 2 leaves 3 and writing 5 stores 5. Nothing
        // is saved here; the change persists at the next save.
        if (rank > gameData.ranks[hero_id])
        {
            gameData.ranks[hero_id] = rank;
        }
    }

    public int GameData_Rank_Read( int hero_id )
    {
        // Returns 0 for a hero never ranked in a new save, since DefaultSettings zeroes all slots.
        return gameData.ranks[hero_id];
    }

    
    // <------------------- Покупки ----------------------->
    public void GameData_Save_Purchases()
    {
        // Overwrites flag i with the store item's unlock state, so any unlocked item counts as
        // bought. The store must not have more items than purchasingItem has slots, or indexing
        // throws; flags beyond the store's item count keep their old values.
        for (int i = 0; i < Collector.StoreComponent.items.Length; i++)
        {
            gameData.purchasingItem[i] = !Collector.StoreComponent.items[i].isLocked;
        }
    }




	// <------------------- Сохранение ----------------------->
	public void GameData_SaveGameData() 
	{
        // Syncing first makes the file match the store's current lock state.
        GameData_Save_Purchases();
        
		BinaryFormatter formatter = new BinaryFormatter();
        // FileMode.Create truncates an existing file, so the previous save is replaced, not
        // appended to.
        FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Create); //Application.persistentDataPath - это путь к специальной папке для данных. 
		 

		formatter.Serialize(file, gameData);
		// The local file is closed before the cloud writes. GameData_FastSaving and
		// GameData_BackupGameData skip the cloud step.
		file.Close();

        //<----------------- Сохраняем в облаке ------------------>

        Collector.CloudComponent.Write_Coins();
        Collector.CloudComponent.Write_Highscore();
        Collector.CloudComponent.Write_Ranks();
        Collector.CloudComponent.Write_Purchases();

	}

    // Временный код для удаления gamedata
    public void GameDate_Delete()
    {
        
        // Removes both files; File.Delete ignores a missing file. The in-memory gameData is
        // untouched, so the next save writes it back.
        File.Delete(Application.persistentDataPath + savePath);
        File.Delete(Application.persistentDataPath + backupPath);
    }

    public void GameData_FastSaving()
    {
        // Same local write as GameData_SaveGameData, without the cloud calls.
        GameData_Save_Purchases();

		BinaryFormatter formatter = new BinaryFormatter();
		FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Create); //Application.persistentDataPath - это путь к специальной папке для данных. 
		 
		formatter.Serialize(file, gameData);
		file.Close();
    }

    public void GameData_BackupGameData()
    {
        // Writes the same data to the backup path. The coroutines call it right after the main
        // save, so both files match.
        GameData_Save_Purchases();

        BinaryFormatter formatter = new BinaryFormatter();
        FileStream file = File.Open(Application.persistentDataPath + backupPath, FileMode.Create); //Application.persistentDataPath - это путь к специальной папке для данных.


        formatter.Serialize(file, gameData);
        file.Close();
    }
    

    public void GameData_Spend_Coins(int coins_spent)
    {
        // Subtracts without checking the balance and refreshes the store label, whatever gameState
        // is.
        gameData.coins -= coins_spent;
        Collector.StoreComponent.coinsAmount.text = "+" + gameData.coins + "@";
    }

    public void GameData_RefreshCoins()
    {
        Collector.StoreComponent.coinsAmount.text = "+" + gameData.coins + "@";
    }
	
    // <------------------- Загрузка ----------------------->
	public GameData GameData_LoadGameData () 
	{
		// A failed Deserialize never assigns, so this fresh object is what gets defaults when both
		// files fail.
		GameData data = new GameData();

        // isCrushed means the main file is missing or unreadable, so the backup is tried.
        // isNewfile means the backup is also missing or unreadable, so defaults are used.
        bool isCrushed = false;
        bool isNewfile = false;
		
        if (File.Exists(Application.persistentDataPath + savePath)) {

			BinaryFormatter formatter = new BinaryFormatter();
            // A type the binder rejects throws inside Deserialize and lands in the catch below
            // like any other bad file.
            formatter.Binder = new GameDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Open);
            
            try
            {
                //<-------------Проверка файла на валидность (на случай, если файл испорчен, либо сдвинуты параметры!)
                data = (GameData)formatter.Deserialize(file);
            }
            catch(Exception e)
            {
                Debug.Log(e);
                isCrushed = true;
            }

            finally 
            {
                // Closes the stream whether or not deserialization succeeded, so the file is not
                // left open before the backup is tried or the next save.
                file.Close();
            }

		}
        else
        {
            isCrushed = true;
        }
        
        if(isCrushed)
        {
            if (File.Exists(Application.persistentDataPath + backupPath))
            {

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new GameDataBinder();
                FileStream file = File.Open(Application.persistentDataPath + backupPath, FileMode.Open);

                try
                {
                    //<-------------Проверка файла на валидность (на случай, если файл испорчен, либо сдвинуты параметры!)
                    data = (GameData)formatter.Deserialize(file);
                    Debug.Log("Loading GameData from Backup");
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    isNewfile = true;
                }

                finally
                {
                    file.Close();
                }
            }
            else
            {
                isNewfile = true;
            }
        }

        if (isNewfile)
        {
            // Only a brand-new object gets DefaultSettings. Data read from either file keeps its
            // stored values.
            data.DefaultSettings();
            Debug.Log("Creating GameData");
        }

        // Runs for new saves and for any loaded save without a weapon array. All nine characters
        // get starting loadouts: kungfu with kit 0 for seven of them and fixed ones for the last
        // two. A save that has weapons keeps its characters as stored, even null ones.
        if (data.weapon == null)
		{

            data.weapon = weapon;
            data.bridgeCharacter = new Character();
            data.bridgeCharacter.selectedWeapon = "kungfu";
            data.bridgeCharacter.kit_number = 0;

            data.naziCharacter = new Character();
            data.naziCharacter.selectedWeapon = "kungfu";
            data.naziCharacter.kit_number = 0;

            data.prisonCharacter = new Character();
            data.prisonCharacter.selectedWeapon = "kungfu";
            data.prisonCharacter.kit_number = 0;

            data.swatCharacter = new Character();
            data.swatCharacter.selectedWeapon = "kungfu";
            data.swatCharacter.kit_number = 0;

            data.zombieCharacter = new Character();
            data.zombieCharacter.selectedWeapon = "kungfu";
            data.zombieCharacter.kit_number = 0;

            data.trampCharacter = new Character();
            data.trampCharacter.selectedWeapon = "kungfu";
            data.trampCharacter.kit_number = 0;

            data.chinaCharacter = new Character();
            data.chinaCharacter.selectedWeapon = "kungfu";
            data.chinaCharacter.kit_number = 0;

            data.ppapCharacter = new Character();
            data.ppapCharacter.selectedWeapon = "pen";
            data.ppapCharacter.kit_number = 25;

            data.haloweenCharacter = new Character();
            data.haloweenCharacter.selectedWeapon = "backbone";
            data.haloweenCharacter.kit_number = 31;
		}

        return data;
	}


    // <------------------- Экраны -----------------------> //

	private void ScreenStore()
	{
		// Activates the store before Init and points coin refreshes at the store label.
		Store.SetActive(true);
		gameState = GameState.Store;
		StoreComponent.Init();
	}

	private void ScreenGameplay()
	{
		Gameplay.SetActive(true);
		gameState = GameState.Gameplay;
	}

	private void ScreenStoreHide()
	{
		Store.SetActive(false);
	}

	private void ScreenGameplayHide()
	{
		Gameplay.SetActive(false);
	}

	private void StartGameFromStore()
	{
        // Does nothing without a selected hero.
        if (selectedHero != null) 
        {
            ScreenStoreHide();
            state.isStore = false;
            ScreenGameplay();
            state.isGameplay = true;

            // The level id follows the selected hero before the level is built or restarted.
            if (selectedHero.hero_id != GameplayComponent.current_Level_ID)
            {
                GameplayComponent.current_Level_ID = selectedHero.hero_id;
            }


            // The first start builds the level for the hero. Every later start only restarts
            // gameplay, even after a hero change.
            if (!isLevelLoaded)
            {
                isLevelLoaded = true;
                GameplayComponent.Initiate_Level_Constructor(selectedHero.hero_id);
            }
            else
            {
                GameplayComponent.Initiate_Gameplay_Restart();
            }

        }
        
	}


    public void CheckSecretKey(char character)
    {
        // Код для активации secretconsole
        if (codekey.Length > 7)
        {
            // Keeps only the last seven characters, so after the append the buffer holds at most
            // eight. For example, "ABABABAB" becomes "BABABAB" and then, with 'A', "BABABABA".
            codekey = codekey.Remove(0, codekey.Length - 7);
        }
        
        codekey+=character;

        // Each match clears the buffer, so one sequence triggers one action and the later checks
        // in the same call cannot match.
        if (codekey== "AABBABAB")
        {
            Collector.InfoServiceComponent.Create_Informer("A, C, ↑, B, ↑, B, A, ↓", true);
            SecretConsole.SetActive(true);
            codekey = string.Empty;
        }
        // Код для активации пасхалки
        if (codekey == "BBBBBBBB")
        {
            Collector.GameServiceComponent.Achievement_Special_Bicurious();
            codekey = string.Empty;
        }
        // Код для активации restorepurchases
        if (codekey == "AAAAAAAA")
        {
            Collector.InfoServiceComponent.Create_Informer("Restoring Purchases", true);
            Collector.BillingComponent.Restore_Purchases();
            codekey = string.Empty;
        }
        // Код для активации экрана с разработчиками
        if (codekey == "AABBAABB")
        {
            Collector.StoreComponent.Show_Developers_Screen();
            codekey = string.Empty;
        }

        
    }

    public void SecretKeyClean()
    {
        codekey = string.Empty;
    }

	// <------------------- Управление миром ----------------------->
	public class State
	{
		/// <summary>
		/// A new state starts on the store screen.
		/// </summary>
		public State()
		{
			isStore=true;
			isGameplay=false;
		}

		public bool isStore;
		public bool isGameplay;
	}

    /// <summary>
    /// Limits which types deserialization may create. Each name is resolved, array types are
    /// unwrapped to their element type, and only GameData, StoreWeapon, Character, primitives,
    /// string and DateTime pass; Character[] and bool[] are accepted.
    /// </summary>
    private sealed class GameDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve; the null check below then
            // lets that case fall through to the throw.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            Type element = type;
            while (element != null && element.IsArray)
            {
                element = element.GetElementType();
            }

            if (element == typeof(GameData) || element == typeof(StoreWeapon) || element == typeof(Character)
                || (element != null && (element.IsPrimitive || element == typeof(string) || element == typeof(DateTime))))
            {
                return type;
            }

            // Thrown inside Deserialize, so GameData_LoadGameData catches it and treats the file
            // as unreadable.
            throw new SerializationException("Unexpected type in saved game data: " + typeName);
        }
    }
}
