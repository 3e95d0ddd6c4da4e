/*
 * Implements INTERFACE_GameService on top of Google Play's connection and manager singletons.
 * Initialize fills the table of rank achievement ids, subscribes to the connection events, and
 * then either reports an existing connection at once or starts connecting. The event handlers
 * report success or failure back to GameService through Collector. Leaderboard, score and
 * achievement calls pass fixed string ids straight to the manager. Rank achievements are looked up
 * by world and level in a 5×5 table, so Initialize must run before Achievement_Rank.
 */
using UnityEngine;
using SA.Common.Pattern;


public class GameService_Google : INTERFACE_GameService
{
    /// <summary>
    /// Rows are worlds 0–4 and columns are rank levels 0–4. Entries stay null until
    /// InitializeAchievementMatrix runs.
    /// </summary>
    private string[,] matrixOfRankAchievements = new string[5,5];
    private string leaderboardID = "YOUR_LEADERBOARD_ID";

    public void Initialize()
    {
        // Fills the rank table first; Achievement_Rank reads it.
        InitializeAchievementMatrix();


        // Subscribed before connecting, so the result of the Connect call below reaches the
        // handlers.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;


        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log(" --------------------------------------- Already connected :) -----------------------------------------");
            // Already connected: the handler is called directly so GameService still records the
            // sign-in.
            OnPlayerConnected();
        }
        else
        {
            Debug.Log("User not connected yet");

            GooglePlayConnection.Instance.Connect();
        }


    }

    public void Authentificate()
    {
        Debug.Log("GooglePlay Authentificate");
    }

    public void RateUs_Dialog()
    {
    }

    public void Logout()
    {
    }

    public void Share(Texture2D image)
    {
    }

    public void Leaderboard()
    {
        // Uses the fixed id "leaderboard_highscore", the same id Post_Score submits to.
        GooglePlayManager.Instance.ShowLeaderBoard("leaderboard_highscore");
    }

    public void Post_Score(int score)
    {
        GooglePlayManager.Instance.SubmitScore("leaderboard_highscore", score);
    }

    public void Achievements()
    {
        GooglePlayManager.Instance.ShowAchievementsUI();
    }


    public void Achievement_Rank(int world_id, int level)
    {
        // world_id and level must each be 0–4; any other value throws IndexOutOfRangeException
        // from the 2-D array.
        GooglePlayManager.Instance.UnlockAchievement(matrixOfRankAchievements[world_id, level]);
    }

    public void Achievement_Special_Bicurious() { GooglePlayManager.Instance.UnlockAchievement("achievement_bicurious"); }
    public void Achievement_Special_Collection() { GooglePlayManager.Instance.UnlockAchievement("achievement_collection"); }
    public void Achievement_Special_Publisher() { GooglePlayManager.Instance.UnlockAchievement("achievement_publisher"); }
    public void Achievement_Special_MilitaryReporter() { GooglePlayManager.Instance.UnlockAchievement("achievement_military_reporter"); }
    public void Achievement_Special_BigStart() { GooglePlayManager.Instance.UnlockAchievement("achievement_big_start"); }

    public void Achievement_Special_KarateKid() { GooglePlayManager.Instance.UnlockAchievement("achievement_karate_kid"); }
    public void Achievement_Special_SuperHero() { GooglePlayManager.Instance.UnlockAchievement("achievement_superhero"); }
    public void Achievement_Special_RushFighter() { GooglePlayManager.Instance.UnlockAchievement("achievement_rush_fighter"); }
    public void Achievement_Special_AlphaMale() { GooglePlayManager.Instance.UnlockAchievement("achievement_alphamale"); }
    public void Achievement_Special_NotAHuman() { GooglePlayManager.Instance.UnlockAchievement("achievement_not_a_human"); }
    public void Achievement_Special_Phenomenon() { GooglePlayManager.Instance.UnlockAchievement("achievement_phenomenon"); }

    public string Message_OnLoggingFailed()
    {
        return "Google Play Logging Failed";
    }

    public string GetServiceName()
    {
        return "Google Play";
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result) { 
        Debug.Log("ActionConnectionResultReceived");
        // Success only logs, because the signed-in flag is set by OnPlayerConnected. A failure is
        // passed on so GameService shows the service's failure message.
        if(result.IsSuccess){
            Debug.Log("************************************ Connected! ************************************");
        } else {
            Debug.Log("***************Conection failed with code: "+ result.code.ToString());
            Collector.GameServiceComponent.Callback_Logging_Failed();
        }
    }

    /// <summary>
    /// Subscribed to the player-connected event in Initialize, and also called directly there when
    /// already connected.
    /// </summary>
    private void OnPlayerConnected() {
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!Player Connected!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        Collector.GameServiceComponent.Callback_Logged_In();
    }

    /// <summary>
    /// Each row holds one world's five rank achievement ids, ordered by level 0 to 4. Running it
    /// again only rewrites the same entries.
    /// </summary>
    private void InitializeAchievementMatrix()
    {
        //Выращивание рангов ачивок для первого уровня
        matrixOfRankAchievements[0, 0] = "achievement_volunteer";
        matrixOfRankAchievements[0, 1] = "achievement_office_rat";
        matrixOfRankAchievements[0, 2] = "achievement_principal";
        matrixOfRankAchievements[0, 3] = "achievement_mayor";
        matrixOfRankAchievements[0, 4] = "achievement_president";

        //Выращивание рангов ачивок для второго уровня
        matrixOfRankAchievements[1, 0] = "achievement_mothers_darling";
        matrixOfRankAchievements[1, 1] = "achievement_brave_soldier";
        matrixOfRankAchievements[1, 2] = "achievement_medal_of_honor";
        matrixOfRankAchievements[1, 3] = "achievement_war_hero";
        matrixOfRankAchievements[1, 4] = "achievement_one_man_army";


        //Выращивание рангов ачивок для третьего уровня
        matrixOfRankAchievements[2, 0] = "achievement_where_are_my_donuts";
        matrixOfRankAchievements[2, 1] = "achievement_true_cop";
        matrixOfRankAchievements[2, 2] = "achievement_justice";
        matrixOfRankAchievements[2, 3] = "achievement_sheriff";
        matrixOfRankAchievements[2, 4] = "achievement_you_shall_not_pass";

        //Выращивание рангов ачивок для четвертого уровня
        matrixOfRankAchievements[3, 0] = "achievement_negotiator";
        matrixOfRankAchievements[3, 1] = "achievement_raid";
        matrixOfRankAchievements[3, 2] = "achievement_police_brutality";
        matrixOfRankAchievements[3, 3] = "achievement_swag_s.w.a.t.";
        matrixOfRankAchievements[3, 4] = "achievement_die_hard";

        //Выращивание рангов ачивок для пятого уровня
        matrixOfRankAchievements[4, 0] = "achievement_dont_touch_my_brain";
        matrixOfRankAchievements[4, 1] = "achievement_undertaker_fury";
        matrixOfRankAchievements[4, 2] = "achievement_brain_collector";
        matrixOfRankAchievements[4, 3] = "achievement_zombies_slaughter";
        matrixOfRankAchievements[4, 4] = "achievement_bruce_kampbell";

    }

}
