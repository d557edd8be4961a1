using System.Collections.Generic;

/// <summary>
/// Game-wide switches; The.setup holds the game's variant.
/// </summary>
public class Setup {
	public virtual bool editorEnabled { get { return false; } }

	public List<Race> AllowedRaces = new List<Race>();

	public bool LegacyDeviceUniqueIdentifier;
}
