/*
 * Static front end for leaderboards and achievements. Init stores the authentication callback,
 * always creates the Google Play back end, initializes it and starts authentication. The platform
 * later calls ProcessAuthentication, which refreshes login buttons and passes the result to the
 * stored callback. Score and achievement reports check Social authentication first, map campaign
 * and level to an id through the back end, and skip empty ids.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardAchievementService : MonoBehaviour
{
    public static LeaderboardAchievementAbstract instance = null;
    private static System.Action<bool> onAuthenticated;

    public static void Init(System.Action<bool> callback)
    {
        // Stored before Authenticate, so ProcessAuthentication has a callback when the result
        // arrives.
        onAuthenticated = callback;
        Debug.Log("initialize leaderboard/achievement service");
        instance = new LeaderboardAchievementGooglePlus();
        if (instance != null) {
            instance.Init();
            instance.Authenticate();
        } else {
            Debug.LogError("Could not create LeaderboardAchievementService instance");
        }
    }

    public static bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    public static string GetUserId()
    {
        return Social.localUser.id;
    }

    /// <summary>
    /// Uses instance without a check, so Init must have run first, as it must for every method
    /// below that uses instance.
    /// </summary>
    public static void ShowLeaderboard(string leaderboardName)
    {
        instance.ShowLeaderboard(leaderboardName);
    }

    public static void ShowLeaderboard(string campaign, int levelIndex)
    {
        ShowLeaderboard(instance.GetLeaderboardId(campaign, levelIndex));
    }

    public static void PublishScore(string campaign, int levelIndex, long score)
    {
        // Unauthenticated calls return after a log line, so the score is dropped and not queued.
        if (!IsAuthenticated()) {
            Debug.Log("Not authenticated to report scores");
            return;
        }
        var leaderboardId = instance.GetLeaderboardId(campaign, levelIndex);
        if (!string.IsNullOrEmpty(leaderboardId)) {
            ReportScore(score, leaderboardId);
        } else {
            Debug.Log("No id found for leaderboard - " + leaderboardId);
        }
    }

    public static void ProcessAuthentication(bool success)
    {
        if (success) {
            Debug.Log("Game center authenticated for user: " + Social.localUser.id);
        } else {
            Debug.Log("Failed to authenticate with Game Center.");
        }
        LoginButtons.SyncAllLoginButtons();
        // The stored callback is called without a null check, so Init must have been given one.
        onAuthenticated(success);
    }

    /// <summary>
    /// Calls the Game Center API directly, whichever back end Init chose.
    /// </summary>
    public void ResetAchievementProgress()
    {
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements((bool resetResult) =>
        {
            Debug.Log(resetResult ? "Achievements have been Reset" : "Achievement reset failure.");
        });
    }

    public static void UnlockAchievement(string campaign, int index)
    {
        if (!IsAuthenticated()) {
            Debug.Log("Not authenticated to unlock achievements");
            return;
        }
        var achievementId = instance.GetAchievementId(campaign, index);
        // Reports progress 100, which the Social API treats as fully unlocked.
        if (!string.IsNullOrEmpty(achievementId))
            ReportAchievement(achievementId, 100d);
    }

    private static void ReportAchievement(string achievementId, double progress)
    {
        Debug.Log("Reporting progress " + progress + " on achievement " + achievementId);
        // The callback only logs the outcome, and a failed report is not retried.
        Social.ReportProgress(achievementId, progress, (bool success) =>
        {
            Debug.Log(success ? "Successfully reported achievement " + achievementId : "Failed to report achievement " + achievementId);
        });
    }

    private static void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // The callback only logs the outcome, and a failed report is not retried.
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {
            Debug.Log(success ? "Successfully reported score to leaderboard " + leaderboardID : "Failed to report score to leaderboard " + leaderboardID);
        });
    }

    public static void ShowUI()
    {
        instance.ShowUI();
    }
}
