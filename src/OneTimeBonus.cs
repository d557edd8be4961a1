/// <summary>
/// A bonus granted once (e.g. on registration).
/// </summary>
public class OneTimeBonus : Bonus
{
    public OneTimeBonus(string bonusId, Reward reward) : base(bonusId, BonusType.ONE_TIME, reward)
    {
    }
}
