/*
 * Builds the game's objects in code and drives them from text commands. Create makes the objects,
 * wires the components to each other and records each Button2D by object name together with its
 * screen's camera. Begin must follow it: it registers the billing products, advances a frame and
 * activates billing, cloud and the game service. Run turns one command into Tap, Key or
 * EngineLoop.Run, and each of these advances frames so the scripts react.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's scene as the editor would build it: every object and component of the scripts, with the
/// fields that the inspector sets. Game is created first, so its Start runs first. The store's screen is
/// at the origin, the gameplay screen 100 units to the right, each seen by its own camera.
/// </summary>
public class Scene
{
    /// <summary>
    /// The index is the hero id: entry i names the StoreItem with hero_id i, its Level_ object and
    /// its price in heroPrices.
    /// </summary>
    public static readonly string[] HeroNames = { "Bridge", "WWII", "Prison", "SWAT", "Zombies", "Haloween", "PPAP", "Tramp", "China" };
    /// <summary>
    /// Must be as long as HeroNames, or CreateStore reads past its end; Bridge, at index 0, is free
    /// and starts unlocked.
    /// </summary>
    private static readonly int[] heroPrices = { 0, 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000 };

    public Game game;
    public Store store;
    /// <summary>
    /// Filled by CreateStore and given to the store as its items, so both hold the same array.
    /// </summary>
    public StoreItem[] heroes = new StoreItem[HeroNames.Length];
    public Gameplay gameplay;
    public BillingService billing;
    public CloudService cloud;
    public GameService gameService;
    public AdsUnity ads;
    public BonusService bonus;
    /// <summary>
    /// One kit for each CoinPack value 0 to 4, in step with the five coinsInPack entries.
    /// </summary>
    public CoinStoreKit[] kits = new CoinStoreKit[5];
    public CameraControl cameraControl;
    public GameParams gameParams;
    /// <summary>
    /// Keyed by object name; a second button with the same name replaces the first here and in
    /// cameraOfButton.
    /// </summary>
    public readonly Dictionary<string, Button2D> buttons = new Dictionary<string, Button2D>();

    private readonly Dictionary<string, Camera> cameraOfButton = new Dictionary<string, Camera>();
    private GameObject storeRoot;
    private GameObject gameplayRoot;
    /// <summary>
    /// The next free grid cell on each screen, so the order in which buttons are made fixes where
    /// they sit.
    /// </summary>
    private int storeSlots;
    private int gameplaySlots;

    public static Scene Build()
    {
        Scene scene = new Scene();
        // Only builds and wires objects; Start methods wait for the frame that Begin advances.
        scene.Create();
        return scene;
    }

    /// <summary>
    /// Registers the store's products, runs Start, then sets the services going.
    /// </summary>
    public void Begin()
    {
        // Products are added before the frame and before billing.Activate, so they exist by the
        // time billing is activated.
        AndroidInAppPurchaseManager billingStore = AndroidInAppPurchaseManager.Instance;
        billingStore.AddProduct(Billing_Android.billingID_WWII, 1.99f);
        billingStore.AddProduct(Billing_Android.billingID_prison, 1.99f);
        billingStore.AddProduct(Billing_Android.billingID_swat, 1.99f);
        billingStore.AddProduct(Billing_Android.billingID_zombies, 1.99f);
        billingStore.AddProduct(Billing_Android.billingID_ads, 2.99f);
        billingStore.AddProduct(Billing_Android.billingID_coinSmallest, 0.99f);
        billingStore.AddProduct(Billing_Android.billingID_coinSmall, 1.99f);
        billingStore.AddProduct(Billing_Android.billingID_coinMiddle, 4.99f);
        billingStore.AddProduct(Billing_Android.billingID_coinBig, 9.99f);
        billingStore.AddProduct(Billing_Android.billingID_coinLarge, 19.99f);

        // This frame lets each Start publish its component in Collector before the services are
        // activated.
        EngineLoop.Frame();

        billing.Activate();
        cloud.Initialize();
        gameService.Activate_GameService();
    }

    /// <summary>
    /// One line of input: "tap NAME", "key K" or "wait SECONDS". False for a line it doesn't know.
    /// </summary>
    public bool Run(string line)
    {
        // At most two words, split at spaces: "wait 0.5" gives ["wait", "0.5"], while "wait" alone
        // gives one word and is rejected.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        KeyCode key;
        float seconds;

        // An unknown button, a name KeyCode lacks or a number that won't parse gives false rather
        // than an exception. The number is read in the invariant culture, so "wait 0.5" is half a
        // second under any system locale and "wait 0,5" is rejected.
        if (words.Length == 2 && words[0] == "tap" && buttons.ContainsKey(words[1]))
            Tap(words[1]);
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
            Key(key);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            EngineLoop.Run(seconds);
        else
            return false;
        return true;
    }

    /// <summary>
    /// A touch on the middle of the named button, seen through its screen's camera, in one frame; then
    /// frames for a tenth of a second, as between a person's taps.
    /// </summary>
    public void Tap(string name)
    {
        Button2D button = buttons[name];
        Vector3 middle = (button.GetLeftTopPoint() + button.GetRightBottomPoint()) * 0.5f;
        // Example: a middle at (-2, 4, 0), seen through the store camera at (0, 0, -10), lands at
        // screen point (156, 1728). Each button keeps its own screen's camera because gameplay
        // buttons sit 100 units to the right.
        Input.Touch(cameraOfButton[name].WorldToScreenPoint(middle));
        EngineLoop.Frame();
        EngineLoop.Run(0.1f);
    }

    public void Key(KeyCode key)
    {
        // Paced like Tap: the key counts in one frame, then a tenth of a second of frames follows.
        Input.PressKey(key);
        EngineLoop.Frame();
        EngineLoop.Run(0.1f);
    }

    private void Create()
    {
        GameObject gameObject = new GameObject("Game");
        game = gameObject.AddComponent<Game>();
        game.input = new InputControl();
        game.amountOfCoinsForVideo = 20;
        // Only kungfu starts owned; pen and backbone start locked.
        game.weapon = new[]
        {
            new StoreWeapon { name = "kungfu", isPurchased = true },
            new StoreWeapon { name = "pen", isLocked = true },
            new StoreWeapon { name = "backbone", isLocked = true }
        };

        // Both cameras stand 10 units back on z; the gameplay one, at x = 100, looks at the
        // gameplay root placed there.
        Camera storeCamera = Make("StoreCamera", null).AddComponent<Camera>();
        storeCamera.transform.position = new Vector3(0, 0, -10);
        Camera gameplayCamera = Make("GameplayCamera", null).AddComponent<Camera>();
        gameplayCamera.transform.position = new Vector3(100, 0, -10);
        game.StoreCamera = storeCamera;
        game.GameplayCamera = gameplayCamera;

        // Services come first because the taps wired below are method groups on ads and billing,
        // and making a delegate from a null target throws.
        CreateServices();
        CreateStore(storeCamera);
        CreateGameplay(gameplayCamera);

        // Needs gameplay, so it comes after CreateGameplay.
        cameraControl = gameplayCamera.gameObject.AddComponent<CameraControl>();
        cameraControl.gameplay = gameplay;
        cameraControl.shaker = Make("Shaker", null);
        cameraControl.pauseNinepointRectMesh = Make("PauseRect", gameplayRoot).AddComponent<MeshRenderer>();

        gameParams = Make("GameParams", null).AddComponent<GameParams>();
        gameParams.diffText = Make("Difficulty", gameParams.gameObject).AddComponent<TextMesh>();
        gameParams.timeline = 45;
        gameParams.difficulty = 1f;
        gameParams.maxDifficulty = 5f;
        gameParams.difficultyPerSegment = 1f;
        gameParams.hardLevel = 3f;
        gameParams.left = new Vector3(-2, 0, 0);
        gameParams.right = new Vector3(2, 0, 0);
        gameParams.up = new Vector3(0, 3, 0);
    }

    private void CreateServices()
    {
        GameObject services = Make("Services", null);

        Sound sound = services.AddComponent<Sound>();
        // Each clip carries only a name, which is what a played sound writes out.
        sound.source = services.AddComponent<AudioSource>();
        sound.buttonClip = new AudioClip { name = "button" };
        sound.swipeClip = new AudioClip { name = "swipe" };
        sound.coinCountingClip = new AudioClip { name = "coin_counting" };
        sound.coinGetClip = new AudioClip { name = "coin_get" };
        sound.purchasingClip = new AudioClip { name = "purchasing" };

        InfoService info = services.AddComponent<InfoService>();
        // Made inactive, so the informer and the processing screen stay hidden until shown.
        info.informer = Make("Informer", null, false);
        info.informerText = info.informer.AddComponent<TextMesh>();

        UIProcess process = services.AddComponent<UIProcess>();
        process.processingScreen = Make("Processing", null, false);
        process.processingText = process.processingScreen.AddComponent<TextMesh>();

        services.AddComponent<AdsService>();
        ads = services.AddComponent<AdsUnity>();
        services.AddComponent<AnaliticsService>();
        billing = services.AddComponent<BillingService>();
        cloud = services.AddComponent<CloudService>();
        gameService = services.AddComponent<GameService>();

        bonus = services.AddComponent<BonusService>();
        bonus.minInterval = 5;
        bonus.maxInterval = 15;

        Achievements achievements = services.AddComponent<Achievements>();
        achievements.scoresForCommonAchievement_1 = 50;
        achievements.scoresForCommonAchievement_2 = 100;
        achievements.scoresForCommonAchievement_3 = 200;
        achievements.scoresForCommonAchievement_4 = 350;
        achievements.scoresForCommonAchievement_5 = 500;
        achievements.scoresForCommonAchievement_6 = 1000;
    }

    private void CreateStore(Camera camera)
    {
        storeRoot = Make("Store", null);
        store = storeRoot.AddComponent<Store>();
        game.Store = storeRoot;
        game.StoreComponent = store;
        store.coinsAmount = Make("Coins", storeRoot).AddComponent<TextMesh>();
        // Five entries, one per kit made below, indexed by CoinPack.
        store.coinsInPack = new[] { 500, 1200, 3500, 8000, 20000 };

        for (int i = 0; i < HeroNames.Length; i++)
        {
            StoreItem hero = Make(HeroNames[i], storeRoot).AddComponent<StoreItem>();
            hero.hero_id = i;
            // Only hero 0 starts unlocked, and each lock object is made active exactly when its
            // hero is locked.
            hero.isLocked = i != 0;
            hero.price = heroPrices[i];
            hero.lockObject = Make(HeroNames[i] + "Lock", hero.gameObject, hero.isLocked);
            Button(hero.gameObject, camera, Button2D.ButtonEvent.None, hero.Select);
            heroes[i] = hero;
        }
        // The store gets this array itself, not a copy.
        store.items = heroes;
        store.Nazi_item = heroes[1];
        store.Prison_item = heroes[2];
        store.Swat_item = heroes[3];
        store.Zombie_item = heroes[4];
        store.Haloween_Item = heroes[5];
        store.PPAP_Item = heroes[6];
        store.Tramp_Item = heroes[7];
        store.China_Item = heroes[8];
        // Hero 0 is selected from the start, so Play works before any hero is tapped.
        game.selectedHero = heroes[0];

        Button2D play = Button(Make("Play", storeRoot), camera, Button2D.ButtonEvent.Play, null);
        // Only Play is given highlighting, with two materials for it.
        play.isHighlighting = true;
        play.spriteOfButton = play.gameObject.AddComponent<SpriteRenderer>();
        play.spriteOfButton.material = new Material { name = "button" };
        play.highlightedMaterial = new Material { name = "button_highlighted" };

        Button(Make("CashBuy", storeRoot), camera, Button2D.ButtonEvent.CashBuy, null);
        Button(Make("CoinsBuy", storeRoot), camera, Button2D.ButtonEvent.CoinsBuy, null);
        Button(Make("SecretA", storeRoot), camera, Button2D.ButtonEvent.SecretA, null);
        Button(Make("SecretB", storeRoot), camera, Button2D.ButtonEvent.SecretB, null);
        Button(Make("Achievements", storeRoot), camera, Button2D.ButtonEvent.Achievements, null);
        Button(Make("Weapon", storeRoot), camera, Button2D.ButtonEvent.Weapon, null);
        Button(Make("FlippyHillsPage", storeRoot), camera, Button2D.ButtonEvent.FlippyHillsPage, null);
        Button(Make("Video", storeRoot), camera, Button2D.ButtonEvent.None, ads.Play_Video);
        Button(Make("Prize", storeRoot), camera, Button2D.ButtonEvent.None, game.Reward_FirstLaunch_Prize_Coins);
        billing.restorePurchaseButton = Make("RestorePurchases", storeRoot, false);
        Button(billing.restorePurchaseButton, camera, Button2D.ButtonEvent.None, billing.Restore_Purchases);

        // Accept lives in the hidden dialog yet still takes a store grid cell.
        store.acceptDialog = Make("AcceptDialog", storeRoot, false);
        store.acceptPriceText = Make("AcceptPrice", store.acceptDialog).AddComponent<TextMesh>();
        Button(Make("Accept", store.acceptDialog), camera, Button2D.ButtonEvent.Accept, null);

        store.developersScreen = Make("DevelopersScreen", storeRoot, false);
        Button(Make("Developers", store.developersScreen), camera, Button2D.ButtonEvent.None, store.Hide_Developers_Screen);

        // The coin packs are on the weapon store, so their Start reads the prices once it is opened.
        store.weaponStore = Make("WeaponStore", storeRoot, false);
        GameObject coinsSlidingStore = Make("CoinsSlidingStore", store.weaponStore);
        coinsSlidingStore.AddComponent<CoinsSlidingStore>();
        // Kit i gets CoinPack i; its child objects are named after the pack, and the whole kit is
        // its purchase button.
        for (int i = 0; i < kits.Length; i++)
        {
            CoinPack pack = (CoinPack)i;
            CoinStoreKit kit = Make(pack.ToString(), coinsSlidingStore).AddComponent<CoinStoreKit>();
            kit.coinPack = pack;
            kit.packAnimationComponent = Make(pack + "Pack", kit.gameObject).AddComponent<Animation>();
            kit.coinsPivotAnimationComponent = Make(pack + "Pivot", kit.gameObject).AddComponent<Animation>();
            kit.priceButtonObject = Make(pack + "Price", kit.gameObject);
            kit.priceText = kit.priceButtonObject.AddComponent<TextMesh>();
            kit.descriptionObject = Make(pack + "Description", kit.gameObject);
            Button(kit.gameObject, camera, Button2D.ButtonEvent.None, kit.Purchase);
            kits[i] = kit;
        }

        game.SecretConsole = Make("SecretConsole", storeRoot, false);
    }

    private void CreateGameplay(Camera camera)
    {
        // Starts inactive at x = 100, in front of the gameplay camera; its levels also start
        // inactive, for Gameplay to choose one.
        gameplayRoot = Make("Gameplay", null, false);
        gameplayRoot.transform.position = new Vector3(100, 0, 0);
        gameplay = gameplayRoot.AddComponent<Gameplay>();
        game.Gameplay = gameplayRoot;
        game.GameplayComponent = gameplay;

        gameplay.levels = new GameObject[HeroNames.Length];
        for (int i = 0; i < HeroNames.Length; i++)
        {
            gameplay.levels[i] = Make("Level_" + HeroNames[i], gameplayRoot, false);
        }
        gameplay.textScore = Make("Score", gameplayRoot).AddComponent<TextMesh>();
        gameplay.textCoins = Make("GameplayCoins", gameplayRoot).AddComponent<TextMesh>();

        // Active itself, so it shows as soon as its root does.
        gameplay.noAdsPopup = Make("NoAdsPopup", gameplayRoot);
        Button(Make("NoAds", gameplay.noAdsPopup), camera, Button2D.ButtonEvent.None, billing.Purchase_Ads);

        gameplay.rebriefing = Make("Rebriefing", gameplayRoot, false).AddComponent<Rebriefing>();
        gameplay.rebriefing.noAdsButton = Make("RebriefingNoAds", gameplay.rebriefing.gameObject);
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        if (!active) made.SetActive(false);
        return made;
    }

    /// <summary>A Button2D on the object, placed in the next free cell of its screen's grid.</summary>
    private Button2D Button(GameObject on, Camera camera, Button2D.ButtonEvent customEvent, UnityAction tap)
    {
        bool onGameplay = camera == game.GameplayCamera;
        // Separate counters, so both grids start at cell 0.
        int slot = onGameplay ? gameplaySlots++ : storeSlots++;
        // Five cells a row, one unit apart, running down from (-2, 4): store slot 7 sits at (0, 3,
        // 0) and gameplay slot 0 at (98, 4, 0). Any earlier position of the object is overwritten.
        on.transform.position = new Vector3((onGameplay ? 100 : 0) - 2 + slot % 5, 4 - slot / 5, 0);

        Button2D button = on.AddComponent<Button2D>();
        button.customEvent = customEvent;
        button.someEvent = new UnityEvent();
        // A null tap leaves the event empty, for buttons that act through customEvent.
        if (tap != null) button.someEvent.AddListener(tap);
        // 0.4 by 0.4, smaller than the one-unit cells, so neighbouring buttons don't overlap.
        button.bounds = new Vector2(0.4f, 0.4f);
        buttons[on.name] = button;
        cameraOfButton[on.name] = camera;
        return button;
    }
}
