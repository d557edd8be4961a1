/// <summary>
/// Reward.Grant parses each name as a WealthType, so the names must match.
/// </summary>
public enum RewardType { RUBIES }
