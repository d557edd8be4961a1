/// <summary>
/// The premium accounts' bonus.
/// </summary>
public class VipBonus : Bonus
{
    public VipBonus(string bonusId, Reward reward) : base(bonusId, BonusType.VIP, reward)
    {
    }
}
