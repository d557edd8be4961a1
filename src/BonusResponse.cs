/// <summary>
/// A bonus with the reward it pays (and the day of a chained one).
/// </summary>
public class BonusResponse
{
    public Bonus bonus;
    public Reward reward;
    public int day;

    public BonusResponse(Bonus bonus, Reward reward, int day = 0)
    {
        this.bonus = bonus;
        this.reward = reward;
        this.day = day;
    }
}
