/*
 * Sends custom Unity Analytics events for round results, cash and coin purchases and failed
 * transactions, each with a dictionary of named parameters. Start registers the instance as
 * Collector.analiticsService, and BillingService reaches it through that field. So this component
 * must have started before any purchase is reported.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class AnaliticsService : MonoBehaviour
{
    void Start ()
    {
        Collector.analiticsService = this;
	}

    public void Round_Results(int score, TimeSpan level_duration, float difficulty)
    {
        // Only hours, minutes and seconds are summed. The TimeSpan Days part and the milliseconds
        // are dropped, so 1 day 0:02:05.9 reports 125.
        int total_seconds = level_duration.Seconds + (level_duration.Minutes * 60) + (level_duration.Hours * 3600);

        string customEvent = "Round_Results";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("score", score);
        parameters.Add("level duration", total_seconds);
        parameters.Add("difficulty", difficulty);

        Analytics.CustomEvent(customEvent, parameters);
    }

    public void Cash_Purchasing(string character)
    {
        Debug.Log("Analitics: Cash Purchasing");

        string customEvent = "Cash_Purchasing";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("character", character);

        Analytics.CustomEvent(customEvent, parameters);
    }

    public void Coins_Purchasing(string character)
    {
        Debug.Log("Analitics: Coins Purchasing");

        string customEvent = "Coins_Purchasing";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("character", character);

        Analytics.CustomEvent(customEvent, parameters);
    }

    public void Transaction_Failed(string description)
    {
        Debug.Log("Analitics: Transaction Failed");

        string customEvent = "Transaction_Failed";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The failure text is sent under the key "code", not "description".
        parameters.Add("code", description);

        Analytics.CustomEvent(customEvent, parameters);
    }
}
