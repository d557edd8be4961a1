/*
 * Google Play Games back end whose leaderboard and achievement ids come from per-game text assets
 * of key,value lines, loaded in Init, which must run before any id lookup. Keys are LEAD_ or ACH_
 * followed by the upper-cased campaign and level index. A missing leaderboard key falls back to
 * GooglePlus.GetLeaderboardName, and a missing achievement key gives an empty string.
 */
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderboardAchievementGooglePlus : LeaderboardAchievementAbstract
{
    private Dictionary<string, string> leaderboards;
    private Dictionary<string, string> achievements;

    public override void Init()
    {
        // Asset names join a fixed prefix with GlobalSetup.gameId, and a missing asset gives an
        // empty table, so every lookup in it misses.
        var achievementList = Resources.Load<TextAsset>("achievements" + GlobalSetup.gameId);
        var leaderboardList = Resources.Load<TextAsset>("leaderboards" + GlobalSetup.gameId);
        if (achievementList != null) {
            achievements = DictionaryParser.Parse(achievementList.text);
        } else {
            achievements = new Dictionary<string, string>();
        }
        if (leaderboardList != null) {
            leaderboards = DictionaryParser.Parse(leaderboardList.text);
        } else {
            leaderboards = new Dictionary<string, string>();
        }
    }

    public override void Authenticate()
    {
        // Activate makes Play Games the active Social platform before authenticating, and the
        // result goes to the shared service callback.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(LeaderboardAchievementService.ProcessAuthentication);
    }

    public override void ShowLeaderboard(string leaderboardName)
    {
        // A null instance or an empty name is only logged.
        if (PlayGamesPlatform.Instance != null && !string.IsNullOrEmpty(leaderboardName)) {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardName);
        } else {
            Debug.Log("PlayGamesPlatform ShowLeaderboard instance is null for leaderboard " + leaderboardName);
        }
    }

    public override string GetLeaderboardId(string campaign, int index)
    {
        var leaderboardLevelKey = "LEAD_" + campaign.ToUpper() + index;
        string leaderboardName = null;
        if (leaderboards.TryGetValue(leaderboardLevelKey.ToUpper(), out leaderboardName)) {
            Debug.Log("Leaderboard " + leaderboardLevelKey + " found:" + leaderboardName);
            return leaderboardName;
        } else {
            Debug.LogError("Leaderboard not found for level: " + campaign + "-" + index + " -> asking GooglePlus.GetLeaderboardName");
            return GooglePlus.GetLeaderboardName(index, campaign);
        }
    }

    public override string GetAchievementId(string campaign, int index)
    {
        var achievementLevelKey = "ACH_" + campaign.ToUpper() + index;
        string achievementName = null;
        if (achievements.TryGetValue(achievementLevelKey.ToUpper(), out achievementName)) {
            Debug.Log("Achievement " + achievementLevelKey + " found:" + achievementName);
            return achievementName;
        } else {
            Debug.Log("Achievement not found for level: " + campaign + "-" + index);
            // UnlockAchievement treats the empty string as no achievement and reports nothing.
            return string.Empty;
        }
    }

    public override void ShowUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }
}
