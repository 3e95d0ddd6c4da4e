using UnityEngine;

/// <summary>
/// Sits on the object named "CoinsSlidingStore". Each CoinStoreKit puts itself here in its Start.
/// </summary>
public class CoinsSlidingStore : MonoBehaviour
{
    public CoinStoreKit smallestKit;
    public CoinStoreKit smallKit;
    public CoinStoreKit middleKit;
    public CoinStoreKit bigKit;
    public CoinStoreKit largeKit;
}
