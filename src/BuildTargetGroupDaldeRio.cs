/// <summary>
/// Build target groups, with explicit gaps at 9, 11 and 14.
/// </summary>
public enum BuildTargetGroupDaldeRio {
	Unknown,
	Standalone,
	WebPlayer,
	Wii,
	iPhone,
	PS3,
	XBOX360,
	Android,
	GLESEmu = 9,
	NaCl = 11,
	FlashPlayer,
	Metro = 14,
	WP8,
	BB10,
	Tizen,
}
