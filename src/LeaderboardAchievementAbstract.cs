/// <summary>
/// Base for platform leaderboard and achievement back ends. Init does nothing unless overridden,
/// and subclasses must supply the rest.
/// </summary>
public abstract class LeaderboardAchievementAbstract
{
    public virtual void Init() { }
    public abstract void Authenticate();
    public abstract void ShowLeaderboard(string leaderboardName);
    public abstract string GetLeaderboardId(string campaign, int index);
    public abstract string GetAchievementId(string campaign, int index);
    public abstract void ShowUI();
}
