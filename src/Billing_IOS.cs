/*
 * iOS backend for INTERFACE_Billing, built on IOSInAppPurchaseManager. It uses its own IDs for the
 * four world products and the same no-ads and coin pack IDs as Android. Activate subscribes the
 * init and transaction handlers and loads the store, and a successful init goes straight to
 * BillingService.On_Activated. Fresh purchases and restores both arrive in OnTransactionComplete,
 * which hides the processing screen and routes by state. Purchased and restored IDs unlock
 * products or reward coins, while deferred and failed states go to the matching BillingService
 * callbacks.
 */
using SA.Common.Models;
using SA.Common.Pattern;

public class Billing_IOS : INTERFACE_Billing
{
    /// <summary>
    /// These world IDs differ from the Android SKUs, while the no-ads and coin pack IDs are shared.
    /// </summary>
    public const string billingID_WWII = "purchase_wwii";
    public const string billingID_prison = "purchase_prison";
    public const string billingID_swat = "purchase_swat";
    public const string billingID_zombies = "purchase_zombies";
    public const string billingID_ads = "no_ads_purchase";

    public const string billingID_coinSmallest = "coinpack_smallest";
    public const string billingID_coinSmall = "coinpack_small";
    public const string billingID_coinMiddle = "coinpack_middle";
    public const string billingID_coinBig = "coinpack_big";
    public const string billingID_coinLarge = "coinpack_large";

    public void Activate()
    {
        IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
        IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
        IOSInAppPurchaseManager.Instance.LoadStore(false);
    }

    /// <summary>
    /// Unlike on Android, nothing is replayed here: restored items come back as Restored
    /// transactions to OnTransactionComplete.
    /// </summary>
    public void Restore_Purchases()
    {
        UnityEngine.Debug.Log("Restoring Purchases");
        IOSInAppPurchaseManager.Instance.RestorePurchases();
    }

    public float Get_CoinPack_Price(CoinPack pack)
    {
        string identifier = string.Empty;

        // A pack that matches no case leaves identifier empty, and GetProductById is still called
        // with it.
        switch (pack)
        {
            case CoinPack.Smallest: identifier = billingID_coinSmallest; break;
            case CoinPack.Small: identifier = billingID_coinSmall; break;
            case CoinPack.Medium: identifier = billingID_coinMiddle; break;
            case CoinPack.Big: identifier = billingID_coinBig; break;
            case CoinPack.Large: identifier = billingID_coinLarge; break;
        }

        return IOSInAppPurchaseManager.Instance.GetProductById(identifier).Price;
    }

    public void Purchase_Coins(CoinPack pack)
    {
        string identifier = string.Empty;

        switch (pack)
        {
            case CoinPack.Smallest: identifier = billingID_coinSmallest; break;
            case CoinPack.Small: identifier = billingID_coinSmall; break;
            case CoinPack.Medium: identifier = billingID_coinMiddle; break;
            case CoinPack.Big: identifier = billingID_coinBig; break;
            case CoinPack.Large: identifier = billingID_coinLarge; break;
        }

        // The purchase call is skipped when pack matched no case.
        if (identifier != string.Empty)
        {
            IOSInAppPurchaseManager.Instance.BuyProduct(identifier);
        }
    }

    public void Consume_Coins(CoinPack pack)
    {
        string identifier = string.Empty;

        switch (pack)
        {
            case CoinPack.Smallest: identifier = billingID_coinSmallest; break;
            case CoinPack.Small: identifier = billingID_coinSmall; break;
            case CoinPack.Medium: identifier = billingID_coinMiddle; break;
            case CoinPack.Big: identifier = billingID_coinBig; break;
            case CoinPack.Large: identifier = billingID_coinLarge; break;
        }

        if (identifier != string.Empty)
        {

        }
    }

    public float Get_Price()
    {
        return IOSInAppPurchaseManager.Instance.GetProductById(Billing_IOS.billingID_zombies).Price;
    }

    public float Get_NoAds_Price()
    {
        return IOSInAppPurchaseManager.Instance.GetProductById(Billing_IOS.billingID_ads).Price;
    }

    /// <summary>
    /// Returns how many products the manager currently holds.
    /// </summary>
    public int Get_Available_Products()
    {
        return IOSInAppPurchaseManager.Instance.Products.Count;
    }

    public void Message_Deferred(string title, string message)
    {
        IOSNativePopUpManager.showMessage(title, message);
    }

    public void Message_Purchasing_Failed(string title, string message)
    {
        IOSNativePopUpManager.showMessage(title, message);
    }

    #region Purchasing
    public void Purchase_WWII()
    {
        IOSInAppPurchaseManager.Instance.BuyProduct(Billing_IOS.billingID_WWII);
    }

    public void Purchase_Prison()
    {
        IOSInAppPurchaseManager.Instance.BuyProduct(Billing_IOS.billingID_prison);
    }

    public void Purchase_SWAT()
    {
        IOSInAppPurchaseManager.Instance.BuyProduct(Billing_IOS.billingID_swat);
    }

    public void Purchase_Zombies()
    {
        IOSInAppPurchaseManager.Instance.BuyProduct(Billing_IOS.billingID_zombies);
    }

    public void Purchase_Ads()
    {
        IOSInAppPurchaseManager.Instance.BuyProduct(Billing_IOS.billingID_ads);
    }
    #endregion

    private static void OnStoreKitInitComplete(Result result)
    {
        // The handler unsubscribes itself so init is handled once. A failure's Error.Message goes
        // to On_Activation_Failed, whose body is empty.
        IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;

        if (result.IsSucceeded)
        {
            Collector.BillingComponent.On_Activated();
        }
        else
        {
            Collector.BillingComponent.On_Activation_Failed(result.Error.Message);
        }
    }

    private static void OnTransactionComplete(IOSStoreKitResult result)
    {
        // The screen is hidden for every state, including restores, for which BillingService shows
        // no processing screen.
        Collector.UIProcessComponent.Processing_Screen_Short_Hide();

        switch (result.State)
        {
            case InAppPurchaseState.Purchased:
            // Restored falls through to the Purchased branch, so a restore runs the same path.
            // On_Product_Purchased ignores items that are already unlocked.
            case InAppPurchaseState.Restored:
                {
                    #region Processing Purchased Product

                    // The IDs are distinct, so at most one of these independent checks matches,
                    // and an unknown ID does nothing.
                    if (result.ProductIdentifier == Billing_IOS.billingID_WWII)
                    {
                        Collector.BillingComponent.On_Product_Purchased(Product.WWII);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_prison)
                    {
                        Collector.BillingComponent.On_Product_Purchased(Product.Prison);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_swat)
                    {
                        Collector.BillingComponent.On_Product_Purchased(Product.SWAT);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_zombies)
                    {
                        Collector.BillingComponent.On_Product_Purchased(Product.Zombies);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_coinSmallest)
                    {
                        Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Smallest);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_coinSmall)
                    {
                        Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Small);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_coinMiddle)
                    {
                        Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Medium);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_coinBig)
                    {
                        Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Big);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_coinLarge)
                    {
                        Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Large);
                    }
                    if (result.ProductIdentifier == Billing_IOS.billingID_ads)
                    {
                        Collector.BillingComponent.On_Product_Purchased(Product.Ads);
                    }

                    #endregion
                    break;
                }

            case InAppPurchaseState.Deferred:	
                {
                    Collector.BillingComponent.On_Deferred_Purchasing();
                    break;
                }

            case InAppPurchaseState.Failed:
                {
                    UnityEngine.Debug.Log("Transaction failed with error, code: " + result.Error.Code);
                    UnityEngine.Debug.Log("Transaction failed with error, description: " + result.Error.Message);

                    // The user sees only the error message; the error code is written to the log
                    // above.
                    Collector.BillingComponent.On_Purchasing_Failed("Transaction Failed", result.Error.Message.ToString());
                    break;
                }
        }
    }
}
