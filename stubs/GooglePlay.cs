// Stand-in for the Google Play games plug-in (GooglePlayConnection, GooglePlayManager). No sign-in service
// is reached: Connect connects on a later frame (or fails while failConnection is on, a test's own
// switch); the manager keeps each leaderboard's best score and the unlocked achievements, and writes them
// to standard output when asked to show them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public const int SUCCESS = 0;
    public const int SIGN_IN_FAILED = 17;

    public int code;

    public bool IsSuccess { get { return code == SUCCESS; } }
}

public class GooglePlayConnection
{
    public static bool failConnection;

    private static GooglePlayConnection instance;

    public static event Action ActionPlayerConnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public static GPConnectionState State { get; private set; }

    public static GooglePlayConnection Instance
    {
        get { return instance ?? (instance = new GooglePlayConnection()); }
    }

    public void Connect()
    {
        EngineLoop.Later(() =>
        {
            State = failConnection ? GPConnectionState.STATE_DISCONNECTED : GPConnectionState.STATE_CONNECTED;
            GooglePlayConnectionResult result = new GooglePlayConnectionResult { code = failConnection ? GooglePlayConnectionResult.SIGN_IN_FAILED : GooglePlayConnectionResult.SUCCESS };
            if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
            if (result.IsSuccess && ActionPlayerConnected != null) ActionPlayerConnected();
        });
    }

    internal static void Reset()
    {
        instance = null;
        failConnection = false;
        State = GPConnectionState.STATE_DISCONNECTED;
        ActionPlayerConnected = null;
        ActionConnectionResultReceived = null;
    }
}

public class GooglePlayManager
{
    private static GooglePlayManager instance;

    public readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
    public readonly HashSet<string> achievements = new HashSet<string>();

    public static GooglePlayManager Instance
    {
        get { return instance ?? (instance = new GooglePlayManager()); }
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!leaderboards.TryGetValue(leaderboardId, out best) || score > best) leaderboards[leaderboardId] = score;
    }

    public void ShowLeaderBoard(string leaderboardId)
    {
        long best;
        leaderboards.TryGetValue(leaderboardId, out best);
        Console.WriteLine("[leaderboard] " + leaderboardId + ": best " + best);
    }

    public void UnlockAchievement(string achievementId)
    {
        if (achievements.Add(achievementId)) Console.WriteLine("[achievement] unlocked " + achievementId);
    }

    public void ShowAchievementsUI()
    {
        Console.WriteLine("[achievements] " + string.Join(", ", achievements));
    }

    internal static void Reset()
    {
        instance = null;
    }
}
