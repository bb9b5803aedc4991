/*
 * Wraps PlayFab player statistics. SaveStats uploads one named integer and GetStats requests one;
 * GetStatsSuccess then copies "Ranking" and "Diamond" into ZPlayerPrefs and
 * GameManager.VarSaves[19] and [4] and refreshes their UI. GetLeaderBoard prints the "Ranking"
 * leaderboard.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayFabPlayerStats : MonoBehaviour
{
    public Text txt;



    public void AtivarSave()
    {
        // Adds 10 to the locally stored Diamond count, so 25 becomes 35, and uploads the new total
        // as the "Diamond" statistic.
        ZPlayerPrefs.SetInt("Diamond", ZPlayerPrefs.GetInt("Diamond") + 10);
        SaveStats("Diamond", ZPlayerPrefs.GetInt("Diamond"));
    }


    public void SaveStats(string name, int value)
    {
        var request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate>
            {
                new StatisticUpdate{StatisticName = name, Value = value }
            }
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request,
            result => { Debug.Log("User statistics updated"); },
            error => { Debug.LogError(error.GenerateErrorReport()); });
    }

    public void ChamarSave()
    {
        GetStats("Diamond");

    }

    /// <summary>
    /// Requests only the one named statistic; the reply arrives asynchronously in GetStatsSuccess
    /// or OnPlayFabError.
    /// </summary>
    public void GetStats(string name)
    {
        var request = new GetPlayerStatisticsRequest
        {
            StatisticNames = new List<string>{ name}
        };
        PlayFabClientAPI.GetPlayerStatistics(request,GetStatsSuccess,OnPlayFabError);

    }

    private void OnPlayFabError(PlayFabError obj)
    {
        Debug.LogError(obj.GenerateErrorReport());
    }

    private void GetStatsSuccess(GetPlayerStatisticsResult obj)
    {

        foreach (var eachStat in obj.Statistics)
        {
            //debugando
            print("Statistic: " + eachStat.StatisticName + " Stats value: " + eachStat.Value);

            // Statistics are matched by exact name, and others are only printed. VarSaves[4] is
            // the same slot LoginPlay's user-data list maps to "Diamond".
            if (eachStat.StatisticName == "Ranking")
            {
                ZPlayerPrefs.SetInt("Ranking", eachStat.Value);
                GameManager.instance.VarSaves[19] = eachStat.Value;
                SetRankingUi.CustomUpdate();
            }
            if(eachStat.StatisticName == "Diamond")
            {
                ZPlayerPrefs.SetInt("Diamond", eachStat.Value);
                GameManager.instance.VarSaves[4] = eachStat.Value;
                SetDiamondUI.instance.CustomUpdate();
            }
            
        }
    }


    
    public void GetLeaderBoard()
    {
        var request = new GetLeaderboardRequest();
        // Reads from the top position with no result count set; the entries are only printed, not
        // stored.
        request.StartPosition = 0;
        request.StatisticName = "Ranking";
        PlayFabClientAPI.GetLeaderboard(request, OnLeaderboardSuccess, OnPlayFabError);
    }

    private void OnLeaderboardSuccess(GetLeaderboardResult obj)
    {
        foreach(var lbentry in obj.Leaderboard)
        {
            print(lbentry.StatValue + " " + lbentry.DisplayName);
        }
    }
}
