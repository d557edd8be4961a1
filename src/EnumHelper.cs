using System;

public static class EnumHelper {
	public static DictionaryFixed<Race, MonsterKind> RaceMonsterKinds = new DictionaryFixed<Race, MonsterKind>();

	/// <summary>
	/// The neighbours in enum order; Campaign.Undefined past the ends.
	/// </summary>
	public static Campaign GetNextCampaign(Campaign campaign) {
		return Neighbour(campaign + 1);
	}

	public static Campaign GetPrevCampaign(Campaign campaign) {
		return Neighbour(campaign - 1);
	}

	static Campaign Neighbour(Campaign campaign) {
		return Enum.IsDefined(typeof(Campaign), campaign) ? campaign : Campaign.Undefined;
	}
}
