/// <summary>
/// Stand-in for the Google Play Games login: a local account; keeps the local save it took over with.
/// </summary>
public class GooglePlus : AbstractPaymentService
{
    public Progress localProgress;
    public string localHash;

    public override PartnerKind GetPartnerKind()
    {
        return PartnerKind.GooglePlus;
    }

    public override bool EnabledLeaderboards()
    {
        return true;
    }

    public override void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        LeaderboardAchievementService.ShowLeaderboard(campaign.ToString(), levelIndex);
    }

    public override void ReportCampaignCompleted(Campaign campaign)
    {
        LeaderboardAchievementService.UnlockAchievement(campaign.ToString(), 0);
    }

    public static string GetLeaderboardName(int index, string campaign)
    {
        return "LEAD_" + campaign.ToUpper() + index;
    }
}
