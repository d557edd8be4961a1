/// <summary>
/// A count of items of one kind and colour: a level's target, or an item a generator must give.
/// </summary>
public class ItemCount
{
    public ItemKind ItemKind;
    public ColorKind Color;
    public int Count;
    public Cell fromCell;
}
