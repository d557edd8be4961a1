/// <summary>
/// Parameterless callback signature for screen size changes.
/// </summary>
public delegate void OnScreenSizeChange();
