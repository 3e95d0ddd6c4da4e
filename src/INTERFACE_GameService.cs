/*
 * Contract for the platform games service: starting up and signing in, the rating and share
 * dialogs, a leaderboard with score posting, and achievements. The achievements are rank ones
 * picked by world and level, and a fixed set of named specials. It also supplies display strings.
 */
using UnityEngine;

public interface INTERFACE_GameService
{
    void Initialize();
    void Authentificate();
    void RateUs_Dialog();
    void Share(Texture2D image);
    void Leaderboard();
    void Post_Score(int score);
    void Achievements();
    void Achievement_Rank(int world_id, int level);

    void Achievement_Special_Bicurious();
    void Achievement_Special_Collection();
    void Achievement_Special_Publisher();
    void Achievement_Special_MilitaryReporter();
    void Achievement_Special_BigStart();
    void Achievement_Special_KarateKid();
    void Achievement_Special_SuperHero();
    void Achievement_Special_RushFighter();
    void Achievement_Special_AlphaMale();
    void Achievement_Special_NotAHuman();
    void Achievement_Special_Phenomenon();

    string Message_OnLoggingFailed();
    string GetServiceName();
}
