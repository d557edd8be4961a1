/// <summary>
/// Corner fill kinds, numbered from Default as 0.
/// </summary>
public enum CornerFillKind {
	Default,
	Random,
	Anternation
}
