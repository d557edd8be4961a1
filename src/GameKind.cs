/// <summary>
/// Kinds of level source.
/// </summary>
public enum GameKind {
	Dev,				// as easy to spell from the command line as possible
	Campaign,			// level of the predefined campaign level mission
	Editor,				// level of the editor level mission
    RandomServerLevel
}
