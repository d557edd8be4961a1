/// <summary>
/// What a cell holds besides its piece; it reacts to kills on and beside the cell.
/// </summary>
public abstract class CellContent
{
    public abstract void OnCandyKilled();
    public abstract bool CanMove();
    public abstract void OnNeighbourKilled();
    public abstract void ClearContent();
    public abstract int GetEstimatedScore();
    public abstract int GetNeighbourEstimatedScore();
}
