/// <summary>
/// A gift or message from a friend, brought by the ping.
/// </summary>
public class Gift
{
    public GiftType type;
    public string from;
    public string message;

    public override string ToString()
    {
        return type + " from " + from + ": " + message;
    }
}
