/// <summary>
/// Reasons a level can be lost, numbered from TimeOut as 0.
/// </summary>
public enum LostCondition {
    TimeOut,
    MovesOut,
	ManualLost,
	NoPossibleMoves,
	HarvestDroped
}
