// Stand-in for the iOS StoreKit plug-in (IOSInAppPurchaseManager, its results and IOSNativePopUpManager).
// No store is reached and nothing is paid: it sets up with the products and prices registered with
// AddProduct, on a later frame, and answers every purchase as failed, unpaid. Only a test's own call
// makes a product bought (MarkPurchased) or its purchase wait for approval (MarkDeferred).
using System;
using System.Collections.Generic;
using System.Linq;
using SA.Common.Models;
using UnityEngine;

public enum InAppPurchaseState
{
    Purchased,
    Restored,
    Deferred,
    Failed
}

public class IOSProductTemplate
{
    public string Id;
    public float Price;
}

public class IOSStoreKitResult
{
    public IOSStoreKitResult(string productIdentifier, InAppPurchaseState state, Error error = null)
    {
        ProductIdentifier = productIdentifier;
        State = state;
        Error = error;
    }

    public string ProductIdentifier { get; private set; }
    public InAppPurchaseState State { get; private set; }
    public Error Error { get; private set; }
}

public class IOSInAppPurchaseManager
{
    private static IOSInAppPurchaseManager instance;
    private readonly HashSet<string> purchased = new HashSet<string>();
    private readonly HashSet<string> deferred = new HashSet<string>();

    public static event Action<Result> OnStoreKitInitComplete;
    public static event Action<IOSStoreKitResult> OnTransactionComplete;

    public static IOSInAppPurchaseManager Instance
    {
        get { return instance ?? (instance = new IOSInAppPurchaseManager()); }
    }

    public List<IOSProductTemplate> Products { get; } = new List<IOSProductTemplate>();

    /// <summary>The stand-in's own: a product that the store lists, with its price.</summary>
    public void AddProduct(string id, float price)
    {
        Products.Add(new IOSProductTemplate { Id = id, Price = price });
    }

    /// <summary>The stand-in's own, for a test: the product counts as paid for.</summary>
    public void MarkPurchased(string id)
    {
        purchased.Add(id);
    }

    /// <summary>The stand-in's own, for a test: a purchase of the product waits for approval.</summary>
    public void MarkDeferred(string id)
    {
        deferred.Add(id);
    }

    public void LoadStore(bool forceProductsReload)
    {
        EngineLoop.Later(() =>
        {
            if (OnStoreKitInitComplete != null) OnStoreKitInitComplete(new Result());
        });
    }

    public IOSProductTemplate GetProductById(string id)
    {
        return Products.FirstOrDefault(p => p.Id == id);
    }

    public void BuyProduct(string id)
    {
        IOSStoreKitResult result = purchased.Contains(id) ? new IOSStoreKitResult(id, InAppPurchaseState.Purchased)
            : deferred.Contains(id) ? new IOSStoreKitResult(id, InAppPurchaseState.Deferred)
            : new IOSStoreKitResult(id, InAppPurchaseState.Failed, new Error(2, "Not paid: " + id));
        EngineLoop.Later(() => Answer(result));
    }

    public void RestorePurchases()
    {
        EngineLoop.Later(() =>
        {
            foreach (string id in purchased.ToArray()) Answer(new IOSStoreKitResult(id, InAppPurchaseState.Restored));
        });
    }

    private static void Answer(IOSStoreKitResult result)
    {
        if (OnTransactionComplete != null) OnTransactionComplete(result);
    }

    internal static void Reset()
    {
        instance = null;
        OnStoreKitInitComplete = null;
        OnTransactionComplete = null;
    }
}

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Console.WriteLine("[dialog] " + title + ": " + message);
    }
}
