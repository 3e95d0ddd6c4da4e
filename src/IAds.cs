/// <summary>
/// Ad provider contract: readiness queries plus calls that play a video or an interstitial.
/// </summary>
public interface IAds
{
    bool Is_Video_Loaded();
    bool Is_Interstitial_Ready();
    bool Is_Ads_Initialized();
    void Play_Video();
    void Show_Interstitial();
}
