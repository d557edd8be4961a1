/*
 * Static campaign table with one FirstCampaign entry: 100 levels declared, an empty level list, no
 * required campaigns and the in-game music track. It also lists the campaigns that are unlocked by
 * default.
 */
using System.Collections.Generic;

using UnityEngine;

public static class CampaignSetup {
	public static int maxLevelsPerCampaign = 25;
	public static DictionaryFixed<Campaign, CampaignConfig> Campaigns = new DictionaryFixed<Campaign, CampaignConfig> {
		{Campaign.FirstCampaign, new CampaignConfig () {
            Campaign = Campaign.FirstCampaign,
            MusicTrack = new List<MusicTrackKind>{ MusicTrackKind.InGame },
            Requirements = new List<Campaign>(),
				Levels = new List<LevelConfig>(),
				LevelCount = 100,
				DynamicDifficultyFailInterval = new qfloat(0f, 0f, new List<Curve>{new Curve(0, 100, 3f)}),
				DynamicDifficultyBonus = new qfloat(0f, 0f, new List<Curve>{new Curve(0, 100, 0.1f)}),
			}}
    };

    static CampaignSetup()
    {
		// Field initializers run before this body, so Campaigns is filled; each level is stamped
		// with its campaign's key, and a null level list only logs a warning.
		foreach (var campaign in Campaigns) {
			if (campaign.Value.Levels != null) {
				foreach (var lvl in campaign.Value.Levels) {
					lvl.Campaign = campaign.Key;
				}
			} else {
				Debug.LogWarning("No levels in campaign: "+campaign.Key);
			}
		}
    }
    public static List<CampaignConfig> GetUnlockedByDefaultCampaigns() {
		var unlockedByDefaultCampaigns = new List<CampaignConfig>();
		// Keeps the table's order and returns an empty list if no campaign qualifies.
		foreach (CampaignConfig campaign in Campaigns.Values) 
			if (campaign.IsUnlockedByDefault())
				unlockedByDefaultCampaigns.Add(campaign);
		return unlockedByDefaultCampaigns;
	}
}
