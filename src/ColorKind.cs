/// <summary>
/// Candy colours, where Random and Normal share 0 and the colours run from 1 to 6.
/// </summary>
public enum ColorKind {
	Random,
	Normal = Random,
	Green0,
	Red1,
	Yellow2,
	Violet3,
	Orange4,
	Blue5
}
