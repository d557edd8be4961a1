/// <summary>
/// Artifact kinds, with None as 0 and the remaining kinds numbered 1 to 7.
/// </summary>
public enum ArtifactKind {
	None                = 0,
	Crown               = 1,
	DeadlyRuby          = 2,
	Ring                = 3,
	Ruby                = 4,
	RubyRing            = 5,
	UltimateRuby        = 6,
	UnlockerRuby        = 7,
}
