using System.Linq;

/// <summary>
/// The player's campaign save: level progress per campaign, the artifacts found, the boosters.
/// </summary>
public class Progress
{
    public DictionaryFixed<Campaign, CampaignProgress> ProgressByCampaign = new DictionaryFixed<Campaign, CampaignProgress>();
    public DictionaryFixed<int, Artifact> Artifacts = new DictionaryFixed<int, Artifact>();
    public DictionaryFixed<SpellKind, int> boosters = new DictionaryFixed<SpellKind, int>();

    public static Progress CreateDefaultSave()
    {
        return new Progress();
    }

    int TotalScores()
    {
        return ProgressByCampaign.Values.Sum(c => c.levelProgress.Values.Sum(l => l.MaxScores));
    }

    /// <summary>
    /// More completed levels wins; on a tie, the higher total of best scores.
    /// </summary>
    public bool IsBetterThan(Progress other)
    {
        int levels = ProgressLogic.GetTotalCompletedLevelsCount(this), otherLevels = ProgressLogic.GetTotalCompletedLevelsCount(other);
        return levels != otherLevels ? levels > otherLevels : TotalScores() > other.TotalScores();
    }

    public string GetDescription()
    {
        return "levels: " + ProgressLogic.GetTotalCompletedLevelsCount(this) + ", scores: " + TotalScores() + ", artifacts: " + Artifacts.Count;
    }
}
