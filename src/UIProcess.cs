/*
 * Shows a short wait screen with a message and hides it again; Show sets the text before
 * activating the screen, and Start publishes the component in Collector.
 */
using UnityEngine;

public class UIProcess : MonoBehaviour
{
    // The "please wait" screen shown while a purchase runs.
    public GameObject processingScreen;
    public TextMesh processingText;

    void Start()
    {
        Collector.UIProcessComponent = this;
    }

    public void Processing_Screen_Short_Show(string message)
    {
        processingText.text = message;
        processingScreen.SetActive(true);
    }

    public void Processing_Screen_Short_Hide()
    {
        processingScreen.SetActive(false);
    }
}
