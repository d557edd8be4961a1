/// <summary>
/// Music track slots; a campaign config lists InGame.
/// </summary>
public enum MusicTrackKind{
	None,
	MainMenu,
	InGame,
	FinalScreen,
	Map,
    Starring
}
