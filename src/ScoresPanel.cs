/// <summary>
/// Goal panel for score-target levels. The count it tracks is the current game score, and both
/// labels show that score formatted with "{0}/" followed by the level's target score. Either label
/// turns colorZero only while the tracked count is zero or less.
/// </summary>
public class ScoresPanel : TargetItem
{
    public UILabel score;

    public override void SetNewCount()
    {
        newCount = The.gameLogic.score;
    }

    public override void SyncLabels()
    {
        if (score != null)
        {
            ScorePanel.SetScore(score, The.gameLogic.score, "{0}/" + The.level.TargetScore);

            if (currentCount <= 0)
            {
                score.color = colorZero;
            }
            else
            {
                score.color = colorMany;
            }
        }

        if (count != null)
        {
            ScorePanel.SetScore(count, The.gameLogic.score, "{0}/" + The.level.TargetScore);

            if (currentCount <= 0)
            {
                count.color = colorZero;
            }
            else
            {
                count.color = colorMany;
            }
        }
    }
}
