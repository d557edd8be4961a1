/// <summary>
/// A lobby request: the action and the player (this device); subclasses add their fields.
/// </summary>
public class ServerRequest
{
    public string action;
    public string user = GlobalSetup.deviceID;

    public ServerRequest(string action)
    {
        this.action = action;
    }
}
