using System;

/// <summary>
/// An amount of one kind of wealth that a bonus pays.
/// </summary>
public class Reward
{
    public RewardType type;
    public int amount;

    public Reward(RewardType type, int amount)
    {
        this.type = type;
        this.amount = amount;
    }

    public void Grant()
    {
        Wealth.playerWealth.AddLocally((WealthType)Enum.Parse(typeof(WealthType), type.ToString()), amount, TransactionType.Bonus, DateTime.UtcNow);
    }
}
