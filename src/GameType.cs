/// <summary>
/// Session modes.
/// </summary>
public enum GameType {
	None,
	Dev,					// we are running a specific level for debug purposes
	Skirmish,
	Campaign,				// we are playing through an campaign(specific levels, series of missions), launched from main menu
	Network,				// we are running a multiplayer level
	AfterNetwork,
}
