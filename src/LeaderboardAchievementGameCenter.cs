/*
 * Game Center back end that turns on achievement banners and authenticates through the shared
 * service callback. It builds ids directly as LEAD_ or ACH_ followed by the upper-cased campaign
 * and the index, with no lookup table.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class LeaderboardAchievementGameCenter : LeaderboardAchievementAbstract
{
    public override void Init()
    {
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
    }

    public override void Authenticate()
    {
        Social.localUser.Authenticate(LeaderboardAchievementService.ProcessAuthentication);
    }

    public override void ShowLeaderboard(string leaderboardName)
    {
        GameCenterPlatform.ShowLeaderboardUI(leaderboardName, UnityEngine.SocialPlatforms.TimeScope.AllTime);
    }

    public override string GetLeaderboardId(string campaign, int index)
    {
        // Example: campaign "forest" with index 3 gives "LEAD_FOREST3".
        return "LEAD_" + campaign.ToUpper() + index;
    }

    public override string GetAchievementId(string campaign, int index)
    {
        return "ACH_" + campaign.ToUpper() + index;
    }

    public override void ShowUI()
    {
        Social.ShowAchievementsUI();
    }
}
