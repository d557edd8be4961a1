/// <summary>
/// Difficulty levels in ascending order, with None as 0.
/// </summary>
public enum DifficultyLevel {
    None,
	Easy,
	Normal,
	Hard,
	Insane
}
