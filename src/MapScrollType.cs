/// <summary>
/// Map scroll axes, with None as 0.
/// </summary>
public enum MapScrollType {
    None,
    Horizontal,
    Vertical,
    Both,
    BothVertical,
}
