// Stand-in for UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform (Unity engine): Game Center's statics, on the local platform.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) => new Local().ShowLeaderboardUI(leaderboardID);
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Achievements.Clear();
            callback(true);
        }
    }
}
