using UnityEngine;

/// <summary>
/// A hero on the store screen. hero_id is its index in GameData.ranks and the level that Gameplay builds.
/// </summary>
public class StoreItem : MonoBehaviour
{
    public int hero_id;
    public bool isLocked;
    public int price;
    public GameObject lockObject;

    // A tap on the hero selects it.
    public void Select()
    {
        Collector.GameComponent.selectedHero = this;
        Debug.Log("Selected hero: " + name);
    }

    public void Unlock()
    {
        isLocked = false;
        lockObject.SetActive(false);
    }

    public void Purchasing(bool isSaving)
    {
        Unlock();
        Collector.soundComponent.Play_Purchasing();

        if (isSaving)
        {
            Collector.GameComponent.GameData_SaveGameData();
        }
    }
}
