/// <summary>
/// One cell of a level's layout: whether it is on the board, its layer, the piece it starts with.
/// </summary>
public class CellConfig
{
    public bool isAvalable = true;
    public CellKind cellKind;
    public ItemKind startItem = ItemKind.Normal;
    public ColorKind startColor;
    public bool cage;
    public bool collector;

    public CellConfig Clone()
    {
        return (CellConfig)MemberwiseClone();
    }
}
