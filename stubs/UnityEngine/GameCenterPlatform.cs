// Stand-in for UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform (Unity engine): Game Center's statics, on the local platform.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) => Social.Active.ShowLeaderboardUI(leaderboardID);
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Local.Achievements.Clear();
            callback(true);
        }
    }
}
