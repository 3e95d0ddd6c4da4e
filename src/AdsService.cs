using UnityEngine;

/// <summary>
/// What the ads network's answers do in the game.
/// </summary>
public class AdsService : MonoBehaviour
{
    void Start()
    {
        Collector.adsServiceComponent = this;
    }

    public void Callback_Video_Watched()
    {
        Collector.GameComponent.Reward_Coins_After_Crash();
    }

    public void Callback_Video_Not_Ready()
    {
        Collector.InfoServiceComponent.Create_Informer("Video is not ready yet", true);
    }

    public void Callback_Video_Failed()
    {
        Collector.InfoServiceComponent.Create_Informer("Video failed", true);
    }
}
