using UnityEngine;

/// <summary>
/// The end-of-round panel of the gameplay screen.
/// </summary>
public class Rebriefing : MonoBehaviour
{
    public GameObject noAdsButton;

    public void NoAds_Button_Popdown()
    {
        noAdsButton.SetActive(false);
    }
}
