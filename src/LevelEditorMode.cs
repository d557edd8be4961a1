/// <summary>
/// Level editor panel modes, numbered from Palette as 0.
/// </summary>
internal enum LevelEditorMode {
    Palette,
    Options,
    Special,
	Teleport,
	Tutorial,
	Lives,
	Shift,
	Gates,
}
