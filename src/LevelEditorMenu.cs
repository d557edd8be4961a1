/// <summary>
/// Level editor menu commands, numbered from Help as 0.
/// </summary>
internal enum LevelEditorMenu {
    Help,
    Quit,
    Create,
    Load,
    Edit,
    Play,
    Publish
}
