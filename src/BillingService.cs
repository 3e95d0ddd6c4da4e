/*
 * Handles in-app purchases for the game's store UI. It owns an INTERFACE_Billing backend, created
 * in Start as Billing_Android, and sends the backend's callbacks on to the store, game data and UI
 * through Collector. Activate starts the backend, and the backend's success callback On_Activated
 * sets isActivated and caches prices. Each Purchase_ method shows the short processing screen and
 * asks the backend to buy; if billing is not yet activated, it starts activation instead. Results
 * return through On_Product_Purchased, On_Deferred_Purchasing and On_Purchasing_Failed, and each
 * of these hides the processing screen.
 */
using UnityEngine;
using SA.Common.Models;
using SA.Common.Pattern;

public class BillingService : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Start, so every method that uses it needs Start to have run first.
    /// </summary>
    private INTERFACE_Billing service;
    /// <summary>
    /// Only On_Activated sets this to true, and nothing here sets it back to false.
    /// </summary>
    private bool isActivated = false;
    private string messageOnPurchasing = "Please wait...";

    //billing price
    public float noAds_price = 0;
    /// <summary>
    /// Filled by float.ToString, so its format follows the current culture.
    /// </summary>
    public string noAds_price_string;

    /// <summary>
    /// On_Activated shows this button only while neither the weapon store nor the coin store is
    /// active.
    /// </summary>
    public GameObject restorePurchaseButton;

    /// <summary>
    /// These stay 0 until On_Activated reads them from the backend.
    /// </summary>
    public float coinpackPriceSmallest = 0;
    public float coinpackPriceSmall = 0;
    public float coinpackPriceMiddle = 0;
    public float coinpackPriceBig = 0;
    public float coinpackPriceLarge = 0;

    void Start()
    {
        Collector.BillingComponent = this;

        service = new Billing_Android();
    }

    /// <summary>
    /// isActivated turns true only in the backend's later callback, so calls made before then each
    /// reach service.Activate again.
    /// </summary>
    public void Activate()
    {
        if(!isActivated)
        {
            service.Activate();
        }
    }

    #region Purchasing Products
    public void Purchase_WWII()
    {
        // The analytics event is sent before the activation check, so an attempt is reported even
        // when it only starts activation.
        Collector.analiticsService.Cash_Purchasing("WWII");

        if(isActivated) {
            // One of the result callbacks hides this screen when the backend answers.
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_WWII();
        } else {
            On_NonActivated_Purchasing();
        }
    }

    public void Purchase_Prison()
    {
        Collector.analiticsService.Cash_Purchasing("Prison");

        if(isActivated) {
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_Prison();
        } else {
            On_NonActivated_Purchasing();
        }
    }

    public void Purchase_SWAT()
    {
        Collector.analiticsService.Cash_Purchasing("SWAT");

        if (isActivated)
        {
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_SWAT();
        } else {
            On_NonActivated_Purchasing();
        }
    }

    public void Purchase_Zombies()
    {
        Collector.analiticsService.Cash_Purchasing("Zombies");

        if(isActivated)
        {
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_Zombies();
        } else {
            On_NonActivated_Purchasing();
        }
    }

    public void Purchase_Ads()
    {
        Collector.analiticsService.Cash_Purchasing("Ads");

        if(isActivated)
        {
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_Ads();
        } else {
            On_NonActivated_Purchasing();
        }
    }

    /// <summary>
    /// Unlike the product purchases, coin packs send no Cash_Purchasing event.
    /// </summary>
    public void Purchase_CoinPack(CoinPack pack)
    {
        if (isActivated)
        {
            Collector.UIProcessComponent.Processing_Screen_Short_Show(string.Empty);
            service.Purchase_Coins(pack);
        }
        else
        {
            On_NonActivated_Purchasing();
        }
    }

    /// <summary>
    /// If billing is not activated, the consume request is dropped without any message.
    /// </summary>
    public void Consume_CoinPack(CoinPack pack)
    {
        if(isActivated) {
            service.Consume_Coins(pack);
        }
    }

    #endregion

    /// <summary>
    /// This is not guarded by isActivated. With the Android backend it reads the loaded inventory
    /// and replays On_Product_Purchased for each owned product.
    /// </summary>
    public void Restore_Purchases()
    {
        service.Restore_Purchases();
    }

    public float Get_NoAds_Price()
    {
        return service.Get_NoAds_Price();
    }

    #region Billing Callbacks
    public void On_Activated()
    {
        isActivated = true;
        noAds_price_string = service.Get_NoAds_Price().ToString();
        noAds_price = service.Get_NoAds_Price();

        coinpackPriceSmallest = service.Get_CoinPack_Price(CoinPack.Smallest);
        coinpackPriceSmall = service.Get_CoinPack_Price(CoinPack.Small);
        coinpackPriceMiddle = service.Get_CoinPack_Price(CoinPack.Medium);
        coinpackPriceBig = service.Get_CoinPack_Price(CoinPack.Big);
        coinpackPriceLarge = service.Get_CoinPack_Price(CoinPack.Large);

        // The button appears only when neither store sub-screen is open.
        // isRestorePurchasesAvailable is set in either case.
        if(!Collector.StoreComponent.isWeaponStoreActive && !Collector.StoreComponent.isCoinsStoreActive)
        {
            restorePurchaseButton.gameObject.SetActive(true);
        }

        Collector.StoreComponent.isRestorePurchasesAvailable = true;
    }

    /// <summary>
    /// Each case first checks that the item is still locked or that the no-ads flag is unset. A
    /// replayed or restored purchase therefore does not unlock twice or run the no-ads reward
    /// twice.
    /// </summary>
    public void On_Product_Purchased(Product product)
    {
        Collector.UIProcessComponent.Processing_Screen_Short_Hide();

        switch(product)
        {
            case Product.WWII:
                {
                    if(Collector.StoreComponent.Nazi_item.isLocked) {
                        Collector.StoreComponent.Nazi_item.Purchasing(true);
                    }
                    break;
                }
            case Product.Prison:
                {
                    if (Collector.StoreComponent.Prison_item.isLocked) {
                        Collector.StoreComponent.Prison_item.Purchasing(true);
                    }
                    break;
                }
            case Product.SWAT:
                {
                    if (Collector.StoreComponent.Swat_item.isLocked) {
                        Collector.StoreComponent.Swat_item.Purchasing(true);
                    }
                    break;
                }
            case Product.Zombies:
                {
                    if (Collector.StoreComponent.Zombie_item.isLocked) {
                        Collector.StoreComponent.Zombie_item.Purchasing(true);
                    }
                    break;
                }
            case Product.Ads:
                {
                    if(!Collector.GameComponent.gameData.isAdsPurchased) {
                        Collector.GameComponent.gameData.isAdsPurchased = true;

                        // Inside gameplay (GameplayComponent not null), buying no ads also starts
                        // the reward coroutine with argument 20 and closes the no-ads popups.
                        // Outside gameplay only the flag is set and the sound plays.
                        if (Collector.GameplayComponent != null) {
                            StartCoroutine(Collector.GameComponent.Reward_NoAds_Coins_Coroutine(20));
                            Collector.GameplayComponent.Hide_NoAds_Popup_Dialog();
                            Collector.GameplayComponent.rebriefing.NoAds_Button_Popdown();
                        }

                        Collector.soundComponent.Play_Purchasing();
                    }
                    break;
                }
        }
    }

    public void On_Activation_Failed(string description)
    {

    }

    /// <summary>
    /// A purchase made before activation only restarts activation. The purchase itself is not
    /// queued or retried.
    /// </summary>
    public void On_NonActivated_Purchasing()
    {
        service.Activate();
    }

    public void On_Deferred_Purchasing()
    {
        Collector.UIProcessComponent.Processing_Screen_Short_Hide();
        service.Message_Deferred("Transaction", "Product be unlocked after confirmation");
    }

    public void On_Purchasing_Failed(string title, string message)
    {
        Collector.UIProcessComponent.Processing_Screen_Short_Hide();
        // Shows the platform message, then reports the message text as a Transaction_Failed
        // analytics event.
        service.Message_Purchasing_Failed(title, message);
        Collector.analiticsService.Transaction_Failed(message);
    }
    #endregion
}
