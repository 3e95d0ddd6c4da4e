// Stand-in for the Android in-app billing plug-in (AndroidInAppPurchaseManager and its results). No store
// is reached and nothing is paid: it sets up and lists the products and prices registered with AddProduct,
// each on a later frame, and answers every purchase as failed, unpaid. Only a test's own call to
// MarkPurchased makes a product bought; a purchase of it then succeeds, and Consume uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string SKU;
    public float Price;
}

public class BillingResult
{
    public const int BILLING_RESPONSE_RESULT_OK = 0;
    public const int BILLING_RESPONSE_RESULT_ERROR = 6;

    public bool isSuccess;
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
        isSuccess = response == BILLING_RESPONSE_RESULT_OK;
    }
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    internal readonly HashSet<string> purchases = new HashSet<string>();

    public bool IsProductPurchased(string SKU)
    {
        return purchases.Contains(SKU);
    }

    public GoogleProductTemplate GetProductDetails(string SKU)
    {
        GoogleProductTemplate product;
        return products.TryGetValue(SKU, out product) ? product : null;
    }
}

public class AndroidInAppPurchaseManager
{
    private static AndroidInAppPurchaseManager instance;
    private readonly Dictionary<string, float> registered = new Dictionary<string, float>();

    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;
    public static event Action<BillingResult> ActionProductPurchased;

    public static AndroidInAppPurchaseManager Instance
    {
        get { return instance ?? (instance = new AndroidInAppPurchaseManager()); }
    }

    public AndroidInventory Inventory { get; } = new AndroidInventory();

    /// <summary>The stand-in's own: a product that the store lists, with its price.</summary>
    public void AddProduct(string SKU, float price)
    {
        registered[SKU] = price;
    }

    /// <summary>The stand-in's own, for a test: the product counts as paid for.</summary>
    public void MarkPurchased(string SKU)
    {
        Inventory.purchases.Add(SKU);
    }

    public void LoadStore()
    {
        EngineLoop.Later(() => Answer(ActionBillingSetupFinished, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Setup successful")));
    }

    public void RetrieveProducDetails()
    {
        EngineLoop.Later(() =>
        {
            foreach (KeyValuePair<string, float> product in registered)
            {
                Inventory.products[product.Key] = new GoogleProductTemplate { SKU = product.Key, Price = product.Value };
            }
            Answer(ActionRetrieveProducsFinished, new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Products retrieved"));
        });
    }

    public void Purchase(string SKU)
    {
        EngineLoop.Later(() => Answer(ActionProductPurchased, Inventory.IsProductPurchased(SKU)
            ? new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "Purchased", new GooglePurchaseTemplate { SKU = SKU })
            : new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_ERROR, "Not paid: " + SKU)));
    }

    public void Consume(string SKU)
    {
        Inventory.purchases.Remove(SKU);
    }

    private static void Answer(Action<BillingResult> handlers, BillingResult result)
    {
        if (handlers != null) handlers(result);
    }

    internal static void Reset()
    {
        instance = null;
        ActionBillingSetupFinished = null;
        ActionRetrieveProducsFinished = null;
        ActionProductPurchased = null;
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Console.WriteLine("[dialog] " + title + ": " + message);
        return new AndroidMessage();
    }
}
