/*
 * Forwards game-service requests (sign-in, leaderboard, score posting, achievements, sharing,
 * rating) from the rest of the game to an INTERFACE_GameService implementation, here
 * GameService_Google. Start registers the component in Collector and creates the service, but
 * sign-in begins only when Activate_GameService is called. Until Start has run, every null-guarded
 * call is ignored. The service reports back through the public Callback_ methods, which record the
 * sign-in state or show a message through the info service.
 */
using UnityEngine;
using SA.Common.Pattern;



public class GameService : MonoBehaviour
{
    INTERFACE_GameService Service;
	/// <summary>
	/// Set by Callback_Logged_In and never cleared in this class, so once sign-in succeeds it stays
	/// true for the rest of the session.
	/// </summary>
	bool IsAuthenticated = false;


    void Start(){
        Collector.GameServiceComponent = this;
        // Created in Start, so the null checks drop any call made before then.
        Service = new GameService_Google();
    }


    // <--------------------Functions--------------------> //



    public void Activate_GameService()
    {
        if (Service!=null)
        {
            Activation();
        }
    }

    void Activation()
    {
        Service.Initialize();
    }

    public bool Is_Authentificated()
    {
        return IsAuthenticated;
    }

    void Callback_Activation_Failed()
    {
        Collector.InfoServiceComponent.Create_Informer(Service.GetServiceName()+": Logging failed", true);
    }

    public void Share(Texture2D image)
    {
        if (Service!=null)
            Service.Share(image);
    }

    // <--------------------Callbacks Section--------------------> //

    // <-------------------- Callback_Logged_In ---------------------> //
    public void Callback_Logged_In()
    {
        // Called from the service's connected handler, including when a connection already existed
        // at Initialize.
        IsAuthenticated = true;
    }

    // <------------------ Callback_Logging_Failed --------------------> //
    public void Callback_Logging_Failed()
    {
        Collector.InfoServiceComponent.Create_Informer(Service.Message_OnLoggingFailed(), true);
    }

    // <--------------- Callback_NonSigned_Action --------------------> //
    public void Callback_NonSigned_Action()
    {
        if (Service!=null)
        {
            Collector.InfoServiceComponent.Create_Informer(Service.GetServiceName() + ": User not signed in", true);
            // Shows the not-signed-in message first, then asks the service to authenticate again.
            Service.Authentificate();
        }
    }


    // <----------------- Leaderboard --------------------> //
    public void Leaderboard()
    {
        if (Service!=null)
        {
            Service.Leaderboard();
        }
    }
    
    // <----------------- Score --------------------> //

    public void Post_Score()
    {
        if (Service!=null)
            Service.Post_Score(Collector.GameComponent.gameData.GetHighscore());
    }



    // <-------------------- Achievements -------------------->

    public void Achievements()
    {
        if (Service!=null)
            Service.Achievements();
    }

    public void Achievement_Rank(int world_id, int level)
    {
        // world_id and level go straight to the service, which indexes its 5×5 table with them.
        if (Service!=null)
        Service.Achievement_Rank(world_id, level);
    }

    public void Achievement_Special_Bicurious()
    {
        if (Service!=null)
        Service.Achievement_Special_Bicurious();
    }

    public void Achievement_Special_Collection()
    {
        if (Service!=null)
        Service.Achievement_Special_Collection();
    }

    public void Achievement_Special_Publisher()
    {
        if (Service!=null)
        Service.Achievement_Special_Publisher();
    }

    public void Achievement_Special_MilitaryReporter()
    {
        if (Service!=null)
        Service.Achievement_Special_MilitaryReporter();
    }

    public void Achievement_Special_BigStart()
    {
        if (Service!=null)
        Service.Achievement_Special_BigStart();
    }

    public void Achievement_Special_KarateKid()
    {
        if (Service!=null)
        Service.Achievement_Special_KarateKid();
    }

    public void Achievement_Special_SuperHero()
    {
        if (Service!=null)
        Service.Achievement_Special_SuperHero();
    }

    public void Achievement_Special_RushFighter()
    {
        if (Service!=null)
        Service.Achievement_Special_RushFighter();
    }

    public void Achievement_Special_AlphaMale()
    {
        if (Service!=null)
        Service.Achievement_Special_AlphaMale();
    }

    public void Achievement_Special_NotAHuman()
    {
        if (Service!=null)
        Service.Achievement_Special_NotAHuman();
    }

    public void Achievement_Special_Phenomenon()
    {
        if (Service!=null)
        Service.Achievement_Special_Phenomenon();
    }

    // <------------------ RateUS --------------------> //

    public void Show_RateUs_Dialog()
    {
        if (Service!=null)
        Service.RateUs_Dialog();
    }
}
