/// <summary>
/// The currency and enchant kinds that Wealth uses to build its PlayerPrefs keys.
/// </summary>
public enum WealthType { RUBIES, NO_ADS, PREMIUM_ACCOUNT }
