/// <summary>
/// Bonus kinds; BonusSetup registers rewards only for rubies, chained and registration.
/// </summary>
public enum BonusKind {
	VipBonusGold,
	VipBonusStars,
	VipBonusRubies,
    ChainedBonus,
    RegistrationBonus
}
