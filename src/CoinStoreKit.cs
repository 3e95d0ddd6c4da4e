/*
 * Represents one coin pack in the sliding coin store. On Start it finds the object named
 * CoinsSlidingStore, registers itself in the slot for its pack size, and writes that pack's
 * billing price into its label. Initialize, Select and Deselect play animations and show or hide
 * the price button and description. Purchase hands the pack to billing.
 */
using UnityEngine;

public enum CoinPack
{
    Smallest
    , Small
    , Medium
    , Big
    , Large
}

public class CoinStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem {

    public CoinPack coinPack;
    public GameObject priceButtonObject;
    public GameObject descriptionObject;
    public Animation packAnimationComponent;
    public Animation coinsPivotAnimationComponent;
    public TextMesh priceText;

	// Use this for initialization
	void Start () 
    {
        GameObject coinsSlidingObject= GameObject.Find("CoinsSlidingStore");
        CoinsSlidingStore coinsSlidingStoreComponent = coinsSlidingObject.GetComponent<CoinsSlidingStore>();

        // Stays 0 when the store object has no CoinsSlidingStore component, so the label then
        // reads "!0"; a price of 0.99 would show "!0.99".
        float price = 0f;
        if (coinsSlidingStoreComponent != null)
        {
            // Each pack size fills its own slot on the store, so two kits with the same coinPack
            // overwrite each other and the later Start wins.
            switch (coinPack)
            {
                case CoinPack.Smallest:
                    coinsSlidingStoreComponent.smallestKit = this;
                    price = Collector.BillingComponent.coinpackPriceSmallest;
                    break;
                case CoinPack.Small:
                    coinsSlidingStoreComponent.smallKit = this;
                    price = Collector.BillingComponent.coinpackPriceSmall;
                    break;
                case CoinPack.Medium:
                    coinsSlidingStoreComponent.middleKit = this;
                    price = Collector.BillingComponent.coinpackPriceMiddle;
                    break;
                case CoinPack.Big:
                    coinsSlidingStoreComponent.bigKit = this;
                    price = Collector.BillingComponent.coinpackPriceBig;
                    break;
                case CoinPack.Large:
                    coinsSlidingStoreComponent.largeKit = this;
                    price = Collector.BillingComponent.coinpackPriceLarge;
                    break;
            }
        }

        Debug.Log("устанавливаем цену");
        //Not a mistake
        priceText.text = "!" + price.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Select()
    {
        Collector.soundComponent.Play_Swipe();
        coinsPivotAnimationComponent.Play("grow_weak");
        priceButtonObject.SetActive(true);
        descriptionObject.SetActive(true);
    }

    public void Deselect()
    {
        coinsPivotAnimationComponent.Play("shrink_weak");
        priceButtonObject.SetActive(false);
        descriptionObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the price button and description hidden; Select is what shows them.
    /// </summary>
    public void Initialize()
    {
        coinsPivotAnimationComponent.Play("popup");
        priceButtonObject.SetActive(false);
        descriptionObject.SetActive(false);
    }



    public void SetID(int id)
    {
        
    }

    /// <summary>
    /// The sound plays before billing is asked, whatever the purchase outcome.
    /// </summary>
    public void Purchase()
    {
        Collector.soundComponent.Play_Button();
        Debug.Log("purchasing " + coinPack.ToString());
        Collector.BillingComponent.Purchase_CoinPack(coinPack);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(1f, 1f, 1f));
    }
}
