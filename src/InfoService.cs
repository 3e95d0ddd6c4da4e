using UnityEngine;
using System.Collections;

public class InfoService : MonoBehaviour
{
    public GameObject informer;
    public TextMesh informerText;
    public float showingTime = 2f;

    void Start()
    {
        Collector.InfoServiceComponent = this;
    }

    /// <summary>
    /// Shows the player a short message. A short one stays for showingTime, another twice as long.
    /// A new message replaces the one shown.
    /// </summary>
    public void Create_Informer(string text, bool isShort)
    {
        StopAllCoroutines();
        informerText.text = text;
        informer.SetActive(true);
        StartCoroutine(Hide_Informer_Coroutine(isShort ? showingTime : showingTime * 2));
    }

    IEnumerator Hide_Informer_Coroutine(float time)
    {
        yield return new WaitForSeconds(time);
        informer.SetActive(false);
    }
}
