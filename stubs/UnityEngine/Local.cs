// Stand-in for UnityEngine.SocialPlatforms.Local (Unity engine): the local platform and its user; the user signs in when asked,
// the best score per leaderboard and the achievement progress are kept in memory and printed by the Show...UI calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public class Local
    {
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public bool authenticated { get; private set; }
        public string id => "local";
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Scores.TryGetValue(board, out long old) || score > old) Scores[board] = score;
            callback(true);
        }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            callback(true);
        }
        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + Achievements.Count);
            foreach (var a in Achievements) Debug.Log("  " + a.Key + " " + a.Value + "%");
        }
        public void ShowLeaderboardUI(string board) =>
            Debug.Log("Leaderboard " + board + ": " + (Scores.TryGetValue(board, out long s) ? "Local user " + s : "no scores"));
    }
}
