/// <summary>
/// Fall directions, with None as 0, then Left and Right.
/// </summary>
internal enum FallDirection {
    None,
    Left,
    Right
}
