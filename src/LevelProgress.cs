/// <summary>
/// A level's MaxScores, summed by Progress for totals, plus TimesFailed.
/// </summary>
public class LevelProgress
{
    public int MaxScores;
    public int TimesFailed;

    public LevelProgress(int maxScores)
    {
        MaxScores = maxScores;
    }
}
