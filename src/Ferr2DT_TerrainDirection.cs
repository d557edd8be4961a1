/// <summary>
/// Terrain edge directions, where None is set apart as 100.
/// </summary>
public enum Ferr2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	None=100
}
