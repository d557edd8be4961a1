/// <summary>
/// Brush kinds, numbered by declaration order from None as 0.
/// </summary>
internal enum BrushKind
{
    None,
    Available,
    Empty,
    Candy,
    Default,
    Cage,
    Jelly
}
