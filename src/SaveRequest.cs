/// <summary>
/// Stores the save text on the server with the level scores it holds.
/// </summary>
public class SaveRequest : ServerRequest
{
    public string save;
    public LevelsStatus levels;

    public SaveRequest() : base("save") { }
}
