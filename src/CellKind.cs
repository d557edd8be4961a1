/// <summary>
/// Cell kinds; MovingJelly is set to 7, so 6 is left unused.
/// </summary>
public enum CellKind {
    Normal,
    Jelly,
    Jelly2,
	Jelly3,
	Jelly4,
    Chocolate,
	MovingJelly = 7,
}
