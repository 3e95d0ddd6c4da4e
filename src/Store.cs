/*
 * Turns store taps into purchases for the hero selected in Game. Money purchases go to the billing
 * service for the four paid heroes. Coin purchases open a price dialog first, and only on accept
 * check the balance, spend through Game and unlock the hero. Play leaves for gameplay only with an
 * unlocked hero. Start restores earlier unlocks, and bought coin packs are credited, consumed and
 * saved here.
 */
using UnityEngine;

/// <summary>
/// The store screen: the heroes, bought with coins or money, and the way into the game.
/// items[i] is GameData.purchasingItem[i].
/// </summary>
public class Store : MonoBehaviour
{
    public StoreItem[] items;

    /// <summary>
    /// Matched by reference against the selected hero to pick the money purchase.
    /// </summary>
    public StoreItem Nazi_item;
    public StoreItem Prison_item;
    public StoreItem Swat_item;
    public StoreItem Zombie_item;
    public StoreItem Haloween_Item;
    public StoreItem PPAP_Item;
    public StoreItem Tramp_Item;
    public StoreItem China_Item;

    public TextMesh coinsAmount;

    public GameObject acceptDialog;
    public TextMesh acceptPriceText;
    public GameObject weaponStore;
    public GameObject developersScreen;

    // The coins that each CoinPack pays, by its index.
    public int[] coinsInPack = new int[5];

    public bool isWeaponStoreActive;
    public bool isCoinsStoreActive;
    public bool isRestorePurchasesAvailable;
    public bool isDevelopersScreenVisible;

    void Start()
    {
        Collector.StoreComponent = this;

        // What was bought stays bought after a restart.
        for (int i = 0; i < items.Length; i++)
        {
            // purchasingItem must have at least items.Length entries, or this throws.
            if (Collector.GameComponent.gameData.purchasingItem[i])
            {
                items[i].Unlock();
            }
        }

        Init();
    }

    public void Init()
    {
        Collector.GameComponent.GameData_RefreshCoins();
    }

    public void Initialize_Buy_For_Cash()
    {
        StoreItem hero = Collector.GameComponent.selectedHero;

        // Nothing to buy without a selection or for a hero already owned.
        if (hero == null || !hero.isLocked)
            return;

        // Only these four have a money purchase; any other locked hero falls through with no call.
        if (hero == Nazi_item)
            Collector.BillingComponent.Purchase_WWII();
        else if (hero == Prison_item)
            Collector.BillingComponent.Purchase_Prison();
        else if (hero == Swat_item)
            Collector.BillingComponent.Purchase_SWAT();
        else if (hero == Zombie_item)
            Collector.BillingComponent.Purchase_Zombies();
    }

    // Asks the player to accept the selected hero's price.
    public void Initialize_BuyForCoins()
    {
        StoreItem hero = Collector.GameComponent.selectedHero;

        if (hero != null && hero.isLocked)
        {
            // Shows the price only; the balance is checked when the player accepts.
            acceptPriceText.text = hero.price.ToString();
            acceptDialog.SetActive(true);
        }
    }

    public void Initialize_AcceptPurchaseForCoins()
    {
        StoreItem hero = Collector.GameComponent.selectedHero;
        // Closed first, so the dialog goes away whether or not the purchase goes through.
        acceptDialog.SetActive(false);

        if (hero == null || !hero.isLocked)
            return;

        // Example: a price of 1000 with 800 coins shows the informer and spends nothing; with
        // exactly 1000 coins the purchase goes through and leaves 0.
        if (hero.price > Collector.GameComponent.gameData.coins)
        {
            Collector.InfoServiceComponent.Create_Informer("Not enough coins", true);
            return;
        }

        Collector.GameComponent.GameData_Spend_Coins(hero.price);
        hero.Purchasing(true);
        Collector.analiticsService.Coins_Purchasing(hero.name);
    }

    public void StartGameWithHero()
    {
        StoreItem hero = Collector.GameComponent.selectedHero;

        if (hero != null && !hero.isLocked)
        {
            Collector.GameComponent.from_Store_To_Gameplay = true;
            Collector.GameComponent.CallbackChangeScreen();
        }
    }

    public void Open_Weapon_Store()
    {
        weaponStore.SetActive(true);
        isWeaponStoreActive = true;
    }

    public void Show_Developers_Screen()
    {
        developersScreen.SetActive(true);
        isDevelopersScreenVisible = true;
    }

    // A tap on the developers screen hides it.
    public void Hide_Developers_Screen()
    {
        developersScreen.SetActive(false);
        isDevelopersScreenVisible = false;
    }

    public void Reward_Purchased_Coins(CoinPack pack)
    {
        // Example: pack index 2 adds coinsInPack[2], which is 3500 with the scene's values. An
        // index past the array throws before any coins are added.
        Collector.GameComponent.gameData.coins += coinsInPack[(int)pack];
        Collector.GameComponent.GameData_RefreshCoins();
        Collector.BillingComponent.Consume_CoinPack(pack);
        Collector.UIProcessComponent.Processing_Screen_Short_Hide();
        // Saved last, after the credit, so the written total includes the pack.
        Collector.GameComponent.GameData_SaveGameData();
    }
}
