/*
 * Puts Unity Ads behind the IAds calls. Readiness checks ask Advertisement directly, and
 * interstitials use the default placement. Rewarded videos go through ShowRewardedAd, and their
 * result comes back to HandleShowResult. That method passes a finished view to
 * Callback_Video_Watched and a failure to Collector.adsServiceComponent; a skip is only logged.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class AdsUnity : MonoBehaviour, IAds
{
    public void Init()
    {
    }

    public bool Is_Video_Loaded()
    {
        if(Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }

        return false;
    }

    public bool Is_Interstitial_Ready()
    {
        // With no placement argument this checks the default placement, so it can be true while
        // the "rewardedVideo" placement is not ready.
        if(Advertisement.IsReady()) {
            return true;
        }

        return false;
    }

    public bool Is_Ads_Initialized()
    {
        return Advertisement.isInitialized;
    }

    public void Play_Video()
    {
        ShowRewardedAd();
    }

    public void Show_Interstitial()
    {
        Advertisement.Show();
    }

    public void Callback_Video_Loading_Complete()
    {
        Debug.Log("AdsUnity: Callback_Video_Loading_Complete");
    }

    public void Callback_Video_Watched()
    {
        Collector.adsServiceComponent.Callback_Video_Watched();
        Debug.Log("AdsUnity: Callback_Video_Watched");
    }

    /// <summary>
    /// Readiness is checked first, so an unready placement reports Callback_Video_Not_Ready at once
    /// and Show is never called.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Collector.adsServiceComponent.Callback_Video_Not_Ready();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    Callback_Video_Watched();
                    break;
                }
            // A skipped ad gives no reward and sends no callback to the ads service.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Collector.adsServiceComponent.Callback_Video_Failed();
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
