/// <summary>
/// One row of a level's layout, indexed by column.
/// </summary>
public class CellConfigRow
{
    public CellConfig[] cells;
}
