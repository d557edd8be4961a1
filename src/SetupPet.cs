/// <summary>
/// Setup variant that always reports its editor as enabled.
/// </summary>
public class SetupPet : Setup {
    #region Properties

    public override bool editorEnabled { get { return true; } }
	
    #endregion
}
