/// <summary>
/// Candy burn kinds; ScoresSetup scores Direct burns by group size and Splash burns flat.
/// </summary>
public enum BurnKind {
	Direct,
	Splash
}
