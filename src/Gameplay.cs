/*
 * Runs one round on the gameplay screen. Initiate_Level_Constructor stores the hero id and
 * restarts. The restart shows only that hero's level, zeroes the score and redraws the coins. Each
 * kill then adds the game's ScoresPerKill and raises the saved highscore once it is passed. Start
 * publishes the component as Collector.GameplayComponent.
 */
using UnityEngine;

/// <summary>
/// The gameplay screen: the round of the selected hero, its score and the coins.
/// </summary>
public class Gameplay : MonoBehaviour
{
    public int current_Level_ID;
    // One level a hero, by hero_id.
    public GameObject[] levels;

    public TextMesh textScore;
    public TextMesh textCoins;
    public GameObject noAdsPopup;
    public Rebriefing rebriefing;

    private int score;

    void Start()
    {
        Collector.GameplayComponent = this;
    }

    public void Initiate_Level_Constructor(int hero_id)
    {
        current_Level_ID = hero_id;
        Initiate_Gameplay_Restart();
    }

    public void Initiate_Gameplay_Restart()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // An id outside 0 to levels.Length - 1 leaves every level hidden.
            levels[i].SetActive(i == current_Level_ID);
        }

        score = 0;
        textScore.text = score.ToString();
        Initiate_RefreshCoins();
    }

    public void Initiate_AddScore()
    {
        score += Collector.GameComponent.ScoresPerKill;
        textScore.text = score.ToString();

        // Strictly greater, so matching the highscore writes nothing.
        if (score > Collector.GameComponent.gameData.GetHighscore())
        {
            Collector.GameComponent.gameData.SetHighscore(score);
        }
    }

    public void Initiate_RefreshCoins()
    {
        textCoins.text = "+" + Collector.GameComponent.gameData.coins + "@";
    }

    public void Hide_NoAds_Popup_Dialog()
    {
        noAdsPopup.SetActive(false);
    }
}
