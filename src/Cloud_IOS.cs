/*
 * Implements INTERFACE_Cloud on top of the iOS Native iCloudManager key-value store. Every value,
 * integer or flag, is written with setFloat under one of the string keys below, with flags as 1 or
 * 0. Load methods only send requestDataForKey. The answer arrives later through the data-received
 * event, whose handler maps the key back to a hero or purchase id and forwards the rounded value
 * to the CloudService registered in Collector. The init event is routed the same way, sending
 * success or failure to that service.
 */
using UnityEngine;
using SA.IOSNative.iCloud;

/// <summary>
/// Has no state of its own beyond the constant keys; storage and event wiring live in
/// iCloudManager.
/// </summary>
public class Cloud_IOS : INTERFACE_Cloud {

    /// <summary>
    /// Each key is used by its Save and Load pair and as a case label in the data callback.
    /// Changing a string changes where the value is stored in the cloud, and values saved under the
    /// old string are no longer requested.
    /// </summary>
    private const string cloudKey_highscore = "highscore";
    private const string cloudKey_coins = "coins";
    private const string cloudKey_rank_bridge = "rank_bridge";
    private const string cloudKey_rank_wwii = "rank_wwii";
    private const string cloudKey_rank_prison = "rank_prison";
    private const string cloudKey_rank_swat = "rank_swat";
    private const string cloudKey_rank_zombies = "rank_zombies";
	private const string cloudKey_rank_haloween = "rank_haloween";
	private const string cloudKey_rank_ppap = "rank_ppap";
	private const string cloudKey_rank_tramp = "rank_tramp";
	private const string cloudKey_rank_china = "rank_china";
    private const string cloudKey_unlocked_wwii = "unlocked_wwii";
    private const string cloudKey_unlocked_prison = "unlocked_prison";
    private const string cloudKey_unlocked_swat = "unlocked_swat";
    private const string cloudKey_unlocked_zombies = "unlocked_zombies";
	private const string cloudKey_unlocked_haloween = "unlocked_haloween";
	private const string cloudKey_unlocked_ppap = "unlocked_ppap";
	private const string cloudKey_unlocked_tramp = "unlocked_tramp";
	private const string cloudKey_unlocked_china = "unlocked_china";
    private const string cloudKey_unlocked_ads = "unlocked_ads";

    /// <summary>
    /// Only subscribes the two callbacks. Each call adds another subscription, so calling it twice
    /// makes every callback run twice.
    /// </summary>
    public void Initialize()
    {
        iCloudManager.OnCloudDataReceivedAction += Callback_OnCloudDataReceivedAction;
        iCloudManager.OnCloudInitAction += Callback_OnCloundInitAction;
    }


    /// <summary>
    /// The int is stored as a float, which holds every integer up to 16,777,216 exactly; the
    /// callback turns it back into an int with Mathf.RoundToInt.
    /// </summary>
    public void Save_Higscore(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_highscore, value);
    }


    public void Save_Coins(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_coins, value);
    }

    public void Save_Rank_Bridge(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_rank_bridge, value);
    }
    public void Save_Rank_WWII(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_rank_wwii, value);
    }
    public void Save_Rank_Prison(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_rank_prison, value);
    }
    public void Save_Rank_SWAT(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_rank_swat, value);
    }
    public void Save_Rank_Zombies(int value)
    {
        iCloudManager.Instance.setFloat(cloudKey_rank_zombies, value);
    }

	public void Save_Rank_Haloween(int value)
	{
		iCloudManager.Instance.setFloat(cloudKey_rank_haloween, value);
	}
	public void Save_Rank_PPAP(int value)
	{
		iCloudManager.Instance.setFloat(cloudKey_rank_ppap, value);
	}
	public void Save_Rank_Tramp(int value)
	{
		iCloudManager.Instance.setFloat(cloudKey_rank_tramp, value);
	}
	public void Save_Rank_China(int value)
	{
		iCloudManager.Instance.setFloat(cloudKey_rank_china, value);
	}

    public void Save_Unlocking_WWII(bool isUnlocked)
    {
        // Flags go through setFloat like every other value. The callback treats any value that
        // rounds to non-zero as true.
        float trigger = isUnlocked ? 1f : 0f;
        iCloudManager.Instance.setFloat(cloudKey_unlocked_wwii, trigger);
    }
    public void Save_Unlocking_Prison(bool isUnlocked)
    {
        float trigger = isUnlocked ? 1f : 0f;
        iCloudManager.Instance.setFloat(cloudKey_unlocked_prison, trigger);
    }
    public void Save_Unlocking_SWAT(bool isUnlocked)
    {
        float trigger = isUnlocked ? 1f : 0f;
        iCloudManager.Instance.setFloat(cloudKey_unlocked_swat, trigger);
    }
    public void Save_Unlocking_Zombies(bool isUnlocked)
    {
        float trigger = isUnlocked ? 1f : 0f;
        iCloudManager.Instance.setFloat(cloudKey_unlocked_zombies, trigger);
    }

	public void Save_Unlocking_Haloween(bool isUnlocked)
	{
		float trigger = isUnlocked ? 1f : 0f;
		iCloudManager.Instance.setFloat(cloudKey_unlocked_haloween, trigger);
	}
	public void Save_Unlocking_PPAP(bool isUnlocked)
	{
		float trigger = isUnlocked ? 1f : 0f;
		iCloudManager.Instance.setFloat(cloudKey_unlocked_ppap, trigger);
	}
	public void Save_Unlocking_Tramp(bool isUnlocked)
	{
		float trigger = isUnlocked ? 1f : 0f;
		iCloudManager.Instance.setFloat(cloudKey_unlocked_tramp, trigger);
	}
	public void Save_Unlocking_China(bool isUnlocked)
	{
		float trigger = isUnlocked ? 1f : 0f;
		iCloudManager.Instance.setFloat(cloudKey_unlocked_china, trigger);
	}

    public void Save_Unlocking_Ads(bool isUnlocked)
    {
        float trigger = isUnlocked ? 1f : 0f;
        iCloudManager.Instance.setFloat(cloudKey_unlocked_ads, trigger);
    }

    /// <summary>
    /// Returns nothing itself; the value, if stored, comes back through
    /// Callback_OnCloudDataReceivedAction.
    /// </summary>
    public void Load_Highscore()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_highscore);
    }

    public void Load_Coins()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_coins);
    }

    public void Load_Rank_Bridge()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_rank_bridge);
    }
    public void Load_Rank_WWII()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_rank_wwii);
    }
    public void Load_Rank_Prison()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_rank_prison);
    }
    public void Load_Rank_SWAT()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_rank_swat);
    }
    public void Load_Rank_Zombies()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_rank_zombies);
    }
	public void Load_Rank_Haloween()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_rank_haloween);
	}
	public void Load_Rank_PPAP()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_rank_ppap);
	}
	public void Load_Rank_Tramp()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_rank_tramp);
	}
	public void Load_Rank_China()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_rank_china);
	}

    public void Load_Unlocking_WWII()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_wwii);
    }
    public void Load_Unlocking_Prison()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_prison);
    }
    public void Load_Unlocking_SWAT()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_swat);
    }
    public void Load_Unlocking_Zombies()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_zombies);
    }
	public void Load_Unlocking_Haloween()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_haloween);
	}
	public void Load_Unlocking_PPAP()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_ppap);
	}
	public void Load_Unlocking_Tramp()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_tramp);
	}
	public void Load_Unlocking_China()
	{
		iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_china);
	}

    public void Load_Unlocking_Ads()
    {
        iCloudManager.Instance.requestDataForKey(cloudKey_unlocked_ads);
    }

    //CALLBACKS

    void Callback_OnCloundInitAction(SA.Common.Models.Result result)
    {
        // A successful result marks the service initialized and triggers its data request; any
        // other result shows a failure message.
        if (result.IsSucceeded)
        {
            // Goes through Collector rather than a stored reference, so CloudService's Start must
            // have registered it before this event fires.
            Collector.CloudComponent.On_Initialized();
        }
        else
        {
            Collector.CloudComponent.On_Initialize_Failed();
        }
    }

    void Callback_OnCloudDataReceivedAction(iCloudData data)
    {
        // A key with no stored value is skipped, so nothing is merged and local data stays as it
        // is.
        if (data.IsEmpty)
        {
        }
        else
        {
            // Shared by all the unlock cases below; each sets it before use.
            bool isUnlocked = false;
            // Keys are compared by exact string; a key not listed here falls through and is
            // ignored.
            switch (data.key)
            {
                // Values are rounded rather than truncated, so a stored 149.9999 becomes 150, not
                // 149.
                case cloudKey_highscore:
                    {
                        
                        Collector.CloudComponent.On_Highscore_Recieved(Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                // Coins are forwarded even when zero; CloudService decides whether the value
                // replaces the local balance.
                case cloudKey_coins:
                    {
                        Collector.CloudComponent.On_Coins_Recieved(Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                case cloudKey_rank_bridge:
                    {
                        // Rank keys map to hero indexes 0 to 8 in the same order
                        // CloudService.Write_Ranks uses.
                        Collector.CloudComponent.On_Rank_Recieved(0, Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                case cloudKey_rank_wwii:
                    {
                        Collector.CloudComponent.On_Rank_Recieved(1, Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                case cloudKey_rank_prison:
                    {
                        Collector.CloudComponent.On_Rank_Recieved(2, Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                case cloudKey_rank_swat:
                    {
                        Collector.CloudComponent.On_Rank_Recieved(3, Mathf.RoundToInt(data.floatValue));
                        break;
                    }
                case cloudKey_rank_zombies:
                    {
                        Collector.CloudComponent.On_Rank_Recieved(4, Mathf.RoundToInt(data.floatValue));
                        break;
                    }
			case cloudKey_rank_haloween:
				{
					Collector.CloudComponent.On_Rank_Recieved(5, Mathf.RoundToInt(data.floatValue));
					break;
				}
			case cloudKey_rank_ppap:
				{
					Collector.CloudComponent.On_Rank_Recieved(6, Mathf.RoundToInt(data.floatValue));
					break;
				}
			case cloudKey_rank_tramp:
				{
					Collector.CloudComponent.On_Rank_Recieved(7, Mathf.RoundToInt(data.floatValue));
					break;
				}
			case cloudKey_rank_china:
				{
					Collector.CloudComponent.On_Rank_Recieved(8, Mathf.RoundToInt(data.floatValue));
					break;
				}
                case cloudKey_unlocked_wwii:
                    {
                        // Rounding first means 0.4 reads as locked and 0.6 as unlocked. Unlock
                        // keys map to purchase ids 1 to 4, then 5 for ads, then 6 to 9, matching
                        // the switch in On_Purchasing_Recieved.
                        isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
                        Collector.CloudComponent.On_Purchasing_Recieved(1, isUnlocked);
                        break;
                    }
                case cloudKey_unlocked_prison:
                    {
                        isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
                        Collector.CloudComponent.On_Purchasing_Recieved(2, isUnlocked);
                        break;
                    }
                case cloudKey_unlocked_swat:
                    {
                        isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
                        Collector.CloudComponent.On_Purchasing_Recieved(3, isUnlocked);
                        break;
                    }
                case cloudKey_unlocked_zombies:
                    {
                        isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
                        Collector.CloudComponent.On_Purchasing_Recieved(4, isUnlocked);
                        break;
                    }
                // Ads takes id 5, between the first four heroes and the last four, so the ids
                // don't follow the order of the cases.
                case cloudKey_unlocked_ads:
                    {
                        isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
                        Collector.CloudComponent.On_Purchasing_Recieved(5, isUnlocked);
                        break;
                    }
			case cloudKey_unlocked_haloween:
				{
					isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
					Collector.CloudComponent.On_Purchasing_Recieved(6, isUnlocked);
					break;
				}
			case cloudKey_unlocked_ppap:
				{
					isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
					Collector.CloudComponent.On_Purchasing_Recieved(7, isUnlocked);
					break;
				}
			case cloudKey_unlocked_tramp:
				{
					isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
					Collector.CloudComponent.On_Purchasing_Recieved(8, isUnlocked);
					break;
				}
			case cloudKey_unlocked_china:
				{
					isUnlocked = Mathf.RoundToInt(data.floatValue) == 0 ? false : true;
					Collector.CloudComponent.On_Purchasing_Recieved(9, isUnlocked);
					break;
				}


            }
        }
    }

    /// <summary>
    /// Used in the failure message CloudService shows when initialization fails.
    /// </summary>
    public string Get_Cloud_Name()
    {
        return "ICloud";
    }
}
