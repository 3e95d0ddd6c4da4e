/*
 * Plays interface sounds: each Play_ method passes its clip to one shared AudioSource as a
 * one-shot. Nothing plays while the saved sound setting is off.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public AudioSource source;

    public AudioClip buttonClip;
    public AudioClip swipeClip;
    public AudioClip coinCountingClip;
    public AudioClip coinGetClip;
    public AudioClip purchasingClip;

    void Start()
    {
        Collector.soundComponent = this;
    }

    public void Play_Button() { Play(buttonClip); }
    public void Play_Swipe() { Play(swipeClip); }
    public void Play_Coin_Counting() { Play(coinCountingClip); }
    public void Play_Coin_Get() { Play(coinGetClip); }
    public void Play_Purchasing() { Play(purchasingClip); }

    void Play(AudioClip clip)
    {
        // Checked on every call, so a changed setting applies at once.
        if (Collector.GameComponent.gameData.isSoundEnabled)
        {
            source.PlayOneShot(clip);
        }
    }
}
