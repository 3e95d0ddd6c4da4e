/*
 * Drives the store screen through a test scene by tapping named buttons, pressing keys and tapping
 * hidden secret buttons. After each step it checks which screen object is active, the game state,
 * score text, hero locks, coins, saved data and logged output. It also reads shared singletons
 * such as the informer text, the achievements list and analytics events. Every test begins with
 * its own TestScene.Start call.
 */
using System.Linq;
using SA.IOSNative.iCloud;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Play opens gameplay with level 0 and a score of 0. The callback then returns to the store,
    /// and a second Play with another hero swaps levels.
    /// </summary>
    [Fact]
    public void Play_builds_the_heros_level_once_then_restarts_it_and_back_shows_the_store()
    {
        Scene scene = TestScene.Start();

        scene.Tap("Play");
        Assert.False(scene.store.gameObject.activeSelf);
        Assert.True(scene.gameplay.gameObject.activeSelf);
        Assert.Equal(GameState.Gameplay, scene.game.gameState);
        Assert.True(scene.gameplay.levels[0].activeSelf);
        Assert.Equal("0", scene.gameplay.textScore.text);

        // The flag is set before CallbackChangeScreen so that the callback takes the
        // gameplay-to-store path checked below.
        scene.game.from_Gameplay_ToStore = true;
        scene.game.CallbackChangeScreen();
        Assert.True(scene.store.gameObject.activeSelf);
        Assert.False(scene.gameplay.gameObject.activeSelf);
        Assert.Equal(GameState.Store, scene.game.gameState);

        scene.heroes[1].Unlock();
        scene.Tap("WWII");
        scene.Key(KeyCode.I);
        scene.Tap("Play");
        // The second Play switches level 1 on and level 0 off rather than keeping both, and the
        // score text restarts at 0.
        Assert.Equal(1, scene.gameplay.current_Level_ID);
        Assert.True(scene.gameplay.levels[1].activeSelf);
        Assert.False(scene.gameplay.levels[0].activeSelf);
        Assert.Equal("0", scene.gameplay.textScore.text);
    }

    [Fact]
    public void Play_does_nothing_with_no_hero_or_a_locked_one()
    {
        Scene scene = TestScene.Start();

        // WWII is still locked in a fresh scene, so Play leaves the store showing.
        scene.Tap("WWII");
        scene.Tap("Play");
        Assert.True(scene.store.gameObject.activeSelf);

        // With no selected hero at all, Play also leaves gameplay off.
        scene.game.selectedHero = null;
        scene.Tap("Play");
        Assert.True(scene.store.gameObject.activeSelf);
        Assert.False(scene.gameplay.gameObject.activeSelf);
    }

    [Fact]
    public void Secret_codes_open_the_console_bicurious_restore_and_developers()
    {
        Scene scene = TestScene.Start();
        // Marking the prison purchase first lets the restore code below unlock hero 2.
        AndroidInAppPurchaseManager.Instance.MarkPurchased(Billing_Android.billingID_prison);

        // Each code is eight taps on the hidden SecretA and SecretB buttons. The informer shows
        // the console code in its own symbols.
        Enter(scene, "AABBABAB");
        Assert.True(scene.game.SecretConsole.activeSelf);
        Assert.Equal("A, C, \u2191, B, \u2191, B, A, \u2193", Collector.InfoServiceComponent.informerText.text);

        Enter(scene, "BBBBBBBB");
        Assert.Contains("achievement_bicurious", GooglePlayManager.Instance.achievements);

        Enter(scene, "AAAAAAAA");
        Assert.Equal("Restoring Purchases", Collector.InfoServiceComponent.informerText.text);
        Assert.False(scene.heroes[2].isLocked);

        Enter(scene, "AABBAABB");
        Assert.True(scene.store.isDevelopersScreenVisible);
        Assert.True(scene.store.developersScreen.activeSelf);
    }

    [Fact]
    public void The_secret_buffer_rolls_at_eight_and_a_match_empties_it()
    {
        Scene scene = TestScene.Start();

        // Five extra taps come first. The buffer keeps only the last eight, so the trailing
        // console code still matches.
        Enter(scene, "BABAB" + "AABBABAB");
        Assert.True(scene.game.SecretConsole.activeSelf);

        // The last eight of these twelve taps form the developers code. No run of eight Bs ever
        // forms, so achievements stay empty.
        Enter(scene, "AAAA");
        Enter(scene, "AABBAABB");
        Assert.True(scene.store.isDevelopersScreenVisible);
        Assert.Empty(GooglePlayManager.Instance.achievements);

        // SecretKeyClean between two runs of four Bs drops the first four, so the eight-B code is
        // never reached.
        scene.game.SecretKeyClean();
        Enter(scene, "BBBB");
        scene.game.SecretKeyClean();
        Enter(scene, "BBBB");
        Assert.Empty(GooglePlayManager.Instance.achievements);
    }

    [Fact]
    public void Debug_keys_add_ten_and_a_hundred_kills_in_gameplay_only()
    {
        Scene scene = TestScene.Start();

        // In the store the debug key does nothing, because no gameplay component exists yet.
        scene.Key(KeyCode.I);
        Assert.Null(Collector.GameplayComponent);

        scene.Tap("Play");
        scene.Key(KeyCode.I);
        Assert.Equal("10", scene.gameplay.textScore.text);
        scene.Key(KeyCode.O);
        Assert.Equal("110", scene.gameplay.textScore.text);
        Assert.Equal(110, scene.game.gameData.GetHighscore());
    }

    [Fact]
    public void A_tap_sounds_highlights_then_fires_and_an_inactive_or_secret_one_is_silent()
    {
        Scene scene = TestScene.Start();
        Button2D play = scene.buttons["Play"];

        // The touch lands on Play's screen point through the store camera. One frame plays the
        // sound and sets the highlighted material. The action fires only after about 0.1 s, when
        // the normal material returns.
        Input.Touch(scene.game.StoreCamera.WorldToScreenPoint(play.transform.position));
        string output = TestScene.Output(EngineLoop.Frame);
        Assert.Contains("[sound] button", output);
        Assert.Equal("button_highlighted", play.spriteOfButton.material.name);
        Assert.True(scene.store.gameObject.activeSelf);
        EngineLoop.Run(0.1f);
        Assert.Equal("button", play.spriteOfButton.material.name);
        Assert.False(scene.store.gameObject.activeSelf);

        scene.game.from_Gameplay_ToStore = true;
        scene.game.CallbackChangeScreen();
        // An inactive button neither sounds nor opens the weapon store.
        scene.buttons["Weapon"].isInactive = true;
        output = TestScene.Output(() => scene.Tap("Weapon"));
        Assert.DoesNotContain("[sound]", output);
        Assert.False(scene.store.isWeaponStoreActive);

        // Secret buttons tap without sound. Hero buttons log their selection, and China is hero 8.
        Assert.DoesNotContain("[sound]", TestScene.Output(() => scene.Tap("SecretA")));
        Assert.Contains("Selected hero: China", TestScene.Output(() => scene.Tap("China")));
        Assert.Same(scene.heroes[8], scene.game.selectedHero);
        Assert.Contains("Go flippy app page", TestScene.Output(() => scene.Tap("FlippyHillsPage")));
    }

    [Fact]
    public void Play_and_achievements_wait_while_the_developers_screen_shows()
    {
        Scene scene = TestScene.Start();
        // While the developers screen shows, Achievements logs nothing and Play stays on the
        // store. Tapping Developers hides the screen and both work again.
        scene.store.Show_Developers_Screen();

        Assert.DoesNotContain("[achievements]", TestScene.Output(() => scene.Tap("Achievements")));
        scene.Tap("Play");
        Assert.True(scene.store.gameObject.activeSelf);

        scene.Tap("Developers");
        Assert.False(scene.store.isDevelopersScreenVisible);
        Assert.Contains("[achievements]", TestScene.Output(() => scene.Tap("Achievements")));
        scene.Tap("Play");
        Assert.True(scene.gameplay.gameObject.activeSelf);
    }

    [Fact]
    public void A_hero_bought_for_coins_is_paid_opened_saved_and_reported()
    {
        Scene scene = TestScene.Start();
        // 600 coins against the shown price of 500 leaves 100, which the coins label shows as
        // +100@.
        scene.game.gameData.coins = 600;

        scene.Tap("WWII");
        scene.Tap("CoinsBuy");
        Assert.Equal("500", scene.store.acceptPriceText.text);
        scene.Tap("Accept");

        Assert.Equal(100, scene.game.gameData.coins);
        Assert.Equal("+100@", scene.store.coinsAmount.text);
        Assert.False(scene.heroes[1].isLocked);
        Assert.Equal("Coins_Purchasing", Analytics.events.Last().Key);
        Assert.Equal("WWII", Analytics.events.Last().Value["character"]);
        // The unlock is saved. Reloaded data marks item 1 as purchased, and a scene started with
        // true loads hero 1 unlocked.
        Assert.True(scene.game.GameData_LoadGameData().purchasingItem[1]);
        Assert.False(TestScene.Start(true).heroes[1].isLocked);
    }

    [Fact]
    public void A_hero_dearer_than_the_coins_is_refused()
    {
        Scene scene = TestScene.Start();
        // 100 coins cannot cover the Prison price. The informer warns, and coins, the lock and the
        // analytics events all stay unchanged.
        scene.game.gameData.coins = 100;

        scene.Tap("Prison");
        scene.Tap("CoinsBuy");
        scene.Tap("Accept");

        Assert.Equal("Not enough coins", Collector.InfoServiceComponent.informerText.text);
        Assert.True(scene.heroes[2].isLocked);
        Assert.Equal(100, scene.game.gameData.coins);
        Assert.Empty(Analytics.events);
    }

    [Fact]
    public void Coin_kits_take_their_place_show_their_price_and_animate()
    {
        Scene scene = TestScene.Start();
        // Weapon opens the coin store, whose sliding store takes kit 0 as smallest and kit 4 as
        // large.
        scene.Tap("Weapon");

        Assert.True(scene.store.isWeaponStoreActive);
        CoinsSlidingStore slidingStore = GameObject.Find("CoinsSlidingStore").GetComponent<CoinsSlidingStore>();
        Assert.Same(scene.kits[0], slidingStore.smallestKit);
        Assert.Same(scene.kits[4], slidingStore.largeKit);
        Assert.Equal("!1.99", scene.kits[1].priceText.text);

        CoinStoreKit kit = scene.kits[2];
        // Select grows the kit's pivot, plays a swipe and shows its price button and description.
        // Deselect shrinks the pivot and hides them. Initialize pops the kit up and hides them
        // even after a Select.
        string output = TestScene.Output(kit.Select);
        Assert.Contains("[animation] MediumPivot: grow_weak", output);
        Assert.Contains("[sound] swipe", output);
        Assert.True(kit.priceButtonObject.activeSelf && kit.descriptionObject.activeSelf);

        Assert.Contains("[animation] MediumPivot: shrink_weak", TestScene.Output(kit.Deselect));
        Assert.False(kit.priceButtonObject.activeSelf || kit.descriptionObject.activeSelf);
        kit.Select();
        Assert.Contains("[animation] MediumPivot: popup", TestScene.Output(kit.Initialize));
        Assert.False(kit.priceButtonObject.activeSelf || kit.descriptionObject.activeSelf);
    }

    /// <summary>
    /// Taps "Secret" plus each character, so every character of the code is one hidden-button tap.
    /// </summary>
    private static void Enter(Scene scene, string code)
    {
        foreach (char key in code) scene.Tap("Secret" + key);
    }
}
