/*
 * Android backend for INTERFACE_Billing, built on AndroidInAppPurchaseManager, that maps each
 * product and coin pack to a fixed SKU string. Activation runs in three steps: Activate subscribes
 * the static handlers and loads the store, a successful setup requests product details, and only
 * when that request succeeds is BillingService.On_Activated called. The price reads in
 * On_Activated therefore come after product details have been retrieved. OnProductPurchased maps a
 * bought SKU to BillingService.On_Product_Purchased for unlockable products or to
 * StoreComponent.Reward_Purchased_Coins for coin packs. Every callback reaches the game through
 * Collector.
 */
using SA.Common.Models;

public class Billing_Android : INTERFACE_Billing
{
    /// <summary>
    /// Purchase and Consume send these strings, and OnProcessingPurchasedProduct compares
    /// purchase.SKU against them. A changed value affects both directions.
    /// </summary>
    public const string billingID_WWII = "world_of_nazi";
    public const string billingID_prison = "world_of_prison";
    public const string billingID_swat = "world_of_swat";
    public const string billingID_zombies = "world_of_zombie";
    public const string billingID_ads = "no_ads_purchase";

    public const string billingID_coinSmallest = "coinpack_smallest";
    public const string billingID_coinSmall = "coinpack_small";
    public const string billingID_coinMiddle = "coinpack_middle";
    public const string billingID_coinBig = "coinpack_big";
    public const string billingID_coinLarge = "coinpack_large";

    public void Activate()
    {
        // No handler here removes this subscription, so it stays in place for all later purchase
        // results.
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Instance.LoadStore();
    }

    /// <summary>
    /// Checks only the inventory the manager already holds, so it depends on LoadStore having
    /// completed. Owned no-ads and world products are replayed through On_Product_Purchased, and
    /// items already unlocked are left unchanged. Coin packs are not restored.
    /// </summary>
    public void Restore_Purchases()
    {
        UnityEngine.Debug.Log("Restoring Purchases");

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(billingID_ads))
        {
            Collector.BillingComponent.On_Product_Purchased(Product.Ads);
        }

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(billingID_prison))
        {
            Collector.BillingComponent.On_Product_Purchased(Product.Prison);
        }

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(billingID_swat))
        {
            Collector.BillingComponent.On_Product_Purchased(Product.SWAT);
        }

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(billingID_WWII))
        {
            Collector.BillingComponent.On_Product_Purchased(Product.WWII);
        }

        if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(billingID_zombies))
        {
            Collector.BillingComponent.On_Product_Purchased(Product.Zombies);
        }
    }

    /// <summary>
    /// Returns the price of the zombies product only.
    /// </summary>
    public float Get_Price()
    {
        return AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(billingID_zombies).Price;
    }

    public float Get_NoAds_Price()
    {
        return AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(billingID_ads).Price;
    }

    public float Get_CoinPack_Price(CoinPack pack)
    {
        string identifier = string.Empty;

        // A pack that matches no case leaves identifier empty. The lookup below is still made,
        // unlike Purchase_Coins and Consume_Coins, which skip it.
        switch (pack)
        {
            case CoinPack.Smallest: identifier = billingID_coinSmallest; break;
            case CoinPack.Small: identifier = billingID_coinSmall; break;
            case CoinPack.Medium: identifier = billingID_coinMiddle; break;
            case CoinPack.Big: identifier = billingID_coinBig; break;
            case CoinPack.Large: identifier = billingID_coinLarge; break;
        }

        return AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails(identifier).Price;
    }

    public void Message_Deferred(string title, string message)
    {
        AndroidMessage.Create(title, message);
    }

    public void Message_Purchasing_Failed(string title, string message)
    {
        AndroidMessage.Create(title, message);
    }

    #region Purchasing
    public void Purchase_WWII()
    {
        AndroidInAppPurchaseManager.Instance.Purchase(billingID_WWII);
    }

    public void Purchase_Prison()
    {
        AndroidInAppPurchaseManager.Instance.Purchase(billingID_prison);
    }

    public void Purchase_SWAT()
    {
        AndroidInAppPurchaseManager.Instance.Purchase(billingID_swat);
    }

    public void Purchase_Zombies()
    {
        AndroidInAppPurchaseManager.Instance.Purchase(billingID_zombies);
    }

    public void Purchase_Ads()
    {
        AndroidInAppPurchaseManager.Instance.Purchase(billingID_ads);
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
        if (identifier != string.Empty) {
            AndroidInAppPurchaseManager.Instance.Purchase(identifier);
        }
    }

    /// <summary>
    /// Google Play keeps a bought item owned until it is consumed, so a coin pack can only be
    /// bought again after this runs. It is reached through BillingService.Consume_CoinPack.
    /// </summary>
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

        if (identifier != string.Empty) {
            AndroidInAppPurchaseManager.Instance.Consume(identifier);
        }
    }
    #endregion

    private static void OnBillingConnected(BillingResult result)
    {
        // The handler unsubscribes itself first, so setup is handled once per subscription.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.isSuccess)
        {
            // On success, activation goes on with a product-details request, and its finish
            // handler makes the final On_Activated call.
            AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
        }
        else {
            UnityEngine.Debug.Log("***Store Activation failed***");
            Collector.BillingComponent.On_Activation_Failed(result.message.ToString());
        }
    }

    /// <summary>
    /// A failed details request calls nothing. BillingService then stays not activated, and
    /// On_Activation_Failed is not called either.
    /// </summary>
    private static void OnRetriveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;

        if (result.isSuccess)
        {
            Collector.BillingComponent.On_Activated();
        }
    }

    private static void OnProductPurchased(BillingResult result)
    {
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result.purchase);

        }
        else
        {
            // The failure text joins the response code and the message with a space.
            Collector.BillingComponent.On_Purchasing_Failed("Product Purchase Failed", result.response.ToString() + " " + result.message);
        }

        // The response is logged for both success and failure.
        UnityEngine.Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
    }

    #region Processing Purchased Product
    /// <summary>
    /// SKUs that match none of the constants are ignored.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch(purchase.SKU)
        {
            case Billing_Android.billingID_WWII:
                {
                    Collector.BillingComponent.On_Product_Purchased(Product.WWII);
                    break;
                }
            case Billing_Android.billingID_prison:
                {
                    Collector.BillingComponent.On_Product_Purchased(Product.Prison);
                    break;
                }
            case Billing_Android.billingID_swat:
                {
                    Collector.BillingComponent.On_Product_Purchased(Product.SWAT);
                    break;
                }
            case Billing_Android.billingID_zombies:
                {
                    Collector.BillingComponent.On_Product_Purchased(Product.Zombies);
                    break;
                }
            case Billing_Android.billingID_ads:
                {
                    Collector.BillingComponent.On_Product_Purchased(Product.Ads);
                    break;
                }
            case Billing_Android.billingID_coinSmallest:
                {
                    Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Smallest);
                    break;
                }
            case Billing_Android.billingID_coinSmall:
                {
                    Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Small);
                    break;
                }
            case Billing_Android.billingID_coinMiddle:
                {
                    Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Medium);
                    break;
                }
            case Billing_Android.billingID_coinBig:
                {
                    Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Big);
                    break;
                }
            case Billing_Android.billingID_coinLarge:
                {
                    Collector.StoreComponent.Reward_Purchased_Coins(CoinPack.Large);
                    break;
                }
        }
    }
    #endregion
}
