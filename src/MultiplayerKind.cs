/// <summary>
/// Multiplayer modes, with None as 0.
/// </summary>
public enum MultiplayerKind {
    None,
	Skirmish,
	Deathmatch,
	Cooperative,
	QuickPlay,
	DuelHuman,
	DuelNature
}
