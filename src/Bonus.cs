/// <summary>
/// A bonus of BonusSetup: its id, the rule it follows (bonusType) and its reward.
/// </summary>
public class Bonus
{
    public string bonusId;
    public BonusType bonusType;
    Reward reward;

    public Bonus(string bonusId, BonusType bonusType, Reward reward)
    {
        this.bonusId = bonusId;
        this.bonusType = bonusType;
        this.reward = reward;
    }

    public Reward GetReward()
    {
        return reward;
    }

    public virtual Reward GetReward(int day)
    {
        return reward;
    }

    /// <summary>
    /// Grants the reward of the history's day (day 0 without one).
    /// </summary>
    public void Process(BonusHistoryHolder historyHolder)
    {
        var history = historyHolder.GetHistory(bonusId);
        GetReward(history == null ? 0 : history.chainedUse).Grant();
    }
}
