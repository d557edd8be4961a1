/// <summary>
/// Different fill modes. Not all are currently utilized.
/// So for now: Closed and None.
/// [Closed] Closes the terrain
/// [Skirt] Same as closed except it only extends the outer ring of vertices. (The vertices that define the outline of the terrain and not the internal ones)
/// [None] Leaves it as is.
/// [InvertedClosed] Closes the terrain such that it ends up a hole. Basically previews what the physics shape would be.
/// [FillOnlyClosed] Same as [Closed] except it cuts off the excess so the bottom corners are exactly the width of the rect
/// [FillOnlySkirt] Same as [Skirt] except it cuts off the excess so the bottom corners are exactly the width of the rect
/// </summary>
public enum Ferr2DT_FillMode
{
	/// <summary>
	/// Only Closed and None are used, as the summary says.
	/// </summary>
	Closed,
	Skirt,
	None,
	InvertedClosed,
	FillOnlyClosed,
	FillOnlySkirt
}
