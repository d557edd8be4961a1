/// <summary>
/// Asks for the server's copy of the save: the answer is the save text, empty when there is none.
/// </summary>
public class LoadSaveRequest : ServerRequest
{
    LoadSaveRequest() : base("loadSave") { }

    public static LoadSaveRequest CreateLoadSaveRequest()
    {
        return new LoadSaveRequest();
    }
}
