/// <summary>
/// Static game settings; VIP and the premium-and-ads popup are both switched on unconditionally.
/// </summary>
public static class GlobalSetup {
	public static string deviceID;
	public static string gameId = "Puzzle";
	public static bool alphaAnimations = true;

	public static bool IsVipEnabled() { return true; }

	public static bool ShowPremiumAndAdsPopup() { return true; }
}
