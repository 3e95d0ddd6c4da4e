using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class BillingTests
{
    [Fact]
    public void Activation_loads_the_prices_and_shows_restore_purchases()
    {
        Scene scene = TestScene.Start();

        Assert.Equal(2.99f, scene.billing.noAds_price);
        Assert.Equal(0.99f, scene.billing.coinpackPriceSmallest);
        Assert.Equal(19.99f, scene.billing.coinpackPriceLarge);
        Assert.True(scene.billing.restorePurchaseButton.activeSelf);
        Assert.True(scene.store.isRestorePurchasesAvailable);
    }

    [Fact]
    public void Unpaid_purchases_are_shown_as_failed_and_open_nothing()
    {
        Scene scene = TestScene.Start();

        // No product was marked purchased in this test, so buying the selected SWAT hero must
        // fail.
        scene.Tap("SWAT");
        string output = TestScene.Output(() => scene.Tap("CashBuy"));
        Assert.Contains("[dialog] Product Purchase Failed", output);
        Assert.True(scene.heroes[3].isLocked);
        Assert.False(scene.billing.GetComponent<UIProcess>().processingScreen.activeSelf);
        // Skip(Count - 2) keeps only the last two events, so events logged earlier in startup
        // don't matter. For example, with 5 events, Skip(3) leaves events 3 and 4.
        Assert.Equal(new[] { "Cash_Purchasing", "Transaction_Failed" }, Analytics.events.Skip(Analytics.events.Count - 2).Select(e => e.Key));
        // Count - 2 is the Cash_Purchasing event, which must name the hero being bought.
        Assert.Equal("SWAT", Analytics.events[Analytics.events.Count - 2].Value["character"]);

        scene.Tap("Bridge");
        scene.Tap("Play");
        Assert.Contains("[dialog] Product Purchase Failed", TestScene.Output(() => scene.Tap("NoAds")));
        Assert.False(scene.game.gameData.isAdsPurchased);

        // The flag is set before CallbackChangeScreen is called directly, which reaches the
        // store's Weapon tab without tapping through gameplay.
        scene.game.from_Gameplay_ToStore = true;
        scene.game.CallbackChangeScreen();
        scene.Tap("Weapon");
        Assert.Contains("[dialog] Product Purchase Failed", TestScene.Output(() => scene.Tap("Big")));
        // A failed coin pack must pay nothing, so coins stay at their launch value of 0.
        Assert.Equal(0, scene.game.gameData.coins);
    }

    [Fact]
    public void Bought_heroes_open_and_restore_and_a_bought_pack_pays_and_is_consumed()
    {
        Scene scene = TestScene.Start();
        AndroidInAppPurchaseManager store = AndroidInAppPurchaseManager.Instance;
        // The mark comes before the tap, so this WWII purchase is expected to succeed.
        store.MarkPurchased(Billing_Android.billingID_WWII);

        scene.Tap("WWII");
        Assert.Contains("[sound] purchasing", TestScene.Output(() => scene.Tap("CashBuy")));
        Assert.False(scene.heroes[1].isLocked);
        Assert.False(scene.billing.GetComponent<UIProcess>().processingScreen.activeSelf);
        // Reading the save back shows the unlock was written to disk, not only set in memory.
        // Index 1 is WWII, as heroes[1] shows.
        Assert.True(scene.game.GameData_LoadGameData().purchasingItem[1]);

        // Zombies is marked but never bought by a tap, so only RestorePurchases can open
        // heroes[4].
        store.MarkPurchased(Billing_Android.billingID_zombies);
        scene.Tap("RestorePurchases");
        Assert.False(scene.heroes[4].isLocked);

        store.MarkPurchased(Billing_Android.billingID_coinSmall);
        scene.Tap("Weapon");
        scene.Tap("Small");
        Assert.Equal(1200, scene.game.gameData.coins);
        Assert.Equal("+1200@", scene.store.coinsAmount.text);
        // The coin pack is consumed after it pays, so the store no longer lists it as bought and
        // it can be bought again.
        Assert.False(store.Inventory.IsProductPurchased(Billing_Android.billingID_coinSmall));
        Assert.Equal(1200, scene.game.GameData_LoadGameData().coins);
    }

    [Fact]
    public void Bought_no_ads_pays_its_coins_and_takes_the_popup_and_the_button_away()
    {
        Scene scene = TestScene.Start();
        AndroidInAppPurchaseManager.Instance.MarkPurchased(Billing_Android.billingID_ads);

        scene.Tap("Play");
        scene.Tap("NoAds");
        // Two seconds of frames let the coin reward finish counting before the checks.
        EngineLoop.Run(2f);

        Assert.True(scene.game.gameData.isAdsPurchased);
        Assert.Equal(2000, scene.game.gameData.coins);
        Assert.False(scene.gameplay.noAdsPopup.activeSelf);
        Assert.False(scene.gameplay.rebriefing.noAdsButton.activeSelf);

        // A second purchase callback for Ads must not pay again: coins stay at 2000.
        scene.billing.On_Product_Purchased(Product.Ads);
        EngineLoop.Run(2f);
        Assert.Equal(2000, scene.game.gameData.coins);
    }

    [Fact]
    public void On_iOS_deferred_and_failed_purchases_are_shown_and_bought_ones_restored()
    {
        Scene scene = TestScene.Start();
        IOSInAppPurchaseManager store = IOSInAppPurchaseManager.Instance;
        store.AddProduct(Billing_IOS.billingID_ads, 2.99f);
        // The scene's own billing answers to the Android store, as the tests above show, so an iOS
        // billing object is made and activated by hand. A frame then passes before the price is
        // read.
        Billing_IOS billing = new Billing_IOS();
        billing.Activate();
        EngineLoop.Frame();
        Assert.Equal(2.99f, billing.Get_NoAds_Price());

        // A deferred purchase shows the confirmation dialog on the next frame but must leave
        // heroes[2] locked.
        store.MarkDeferred(Billing_IOS.billingID_prison);
        billing.Purchase_Prison();
        Assert.Contains("[dialog] Transaction: Product be unlocked after confirmation", TestScene.Output(EngineLoop.Frame));
        Assert.True(scene.heroes[2].isLocked);

        // SWAT was never marked, so the iOS store answers "Not paid" and the buy is logged as a
        // failed transaction.
        billing.Purchase_SWAT();
        Assert.Contains("Transaction failed with error, description: Not paid: purchase_swat", TestScene.Output(EngineLoop.Frame));
        Assert.Equal("Transaction_Failed", Analytics.events.Last().Key);
        Assert.True(scene.heroes[3].isLocked);

        // Marking SWAT only after the failed buy shows that restoring is enough to open it.
        store.MarkPurchased(Billing_IOS.billingID_swat);
        billing.Restore_Purchases();
        EngineLoop.Frame();
        Assert.False(scene.heroes[3].isLocked);
    }
}
