/// <summary>
/// Defeat handling modes, with None as 0.
/// </summary>
public enum DefeatMode {
	None,
    Resurrect,
    HeroDeath,
    Restart
}
