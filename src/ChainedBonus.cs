using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A daily bonus whose reward grows each day of a streak; it has no single reward.
/// </summary>
public class ChainedBonus : Bonus
{
    public int days;
    List<Reward> rewards;

    public ChainedBonus(string bonusId, List<Reward> rewards, int days) : base(bonusId, BonusType.PER_DAY_CHAINED, null)
    {
        this.rewards = rewards;
        this.days = days;
    }

    /// <summary>
    /// Past the last day the list starts over.
    /// </summary>
    public override Reward GetReward(int day)
    {
        return rewards[Mathf.Max(day, 0) % rewards.Count];
    }
}
