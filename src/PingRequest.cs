/// <summary>
/// Server request with action "ping"; built only through GetPingRequest.
/// </summary>
public class PingRequest : ServerRequest
{
    PingRequest() : base("ping") { }

    public static PingRequest GetPingRequest()
    {
        return new PingRequest();
    }
}
