/// <summary>
/// Moves and time left: the moves label as MovesPanel, the time label with PassedTimeCountDown.
/// </summary>
public class TimeMovesPanel : MovesPanel
{
}
