/// <summary>
/// Bonus types; BonusSetup branches only on PER_DAY_CHAINED and ONE_TIME.
/// </summary>
public enum BonusType {
	PER_DAY,
	PER_DAY_CHAINED,
    ONE_TIME, 
    REFERRAL,
    VIP,
}
