/*
 * Ruby rewards per campaign for winning a mission: one table for the first win and one for every
 * win.
 */
using System.Collections.Generic;

public static class GoldSetup {
    public static Dictionary<Campaign, lfloat> RubyRewardForMissionOnce = new Dictionary<Campaign, lfloat> {
        { Campaign.FirstCampaign, new qfloat(1,2,0) },
    };

    public static Dictionary<Campaign, lfloat> RubyRewardForMissionEveryWin = new Dictionary<Campaign, lfloat> {
        { Campaign.FirstCampaign, new qfloat(1,1,0) },
    };
}
