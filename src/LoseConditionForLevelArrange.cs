/// <summary>
/// Lose conditions that a level arrangement can use, with None as 0.
/// </summary>
public enum LoseConditionForLevelArrange {
	None,
	Moves,
	Time
}
