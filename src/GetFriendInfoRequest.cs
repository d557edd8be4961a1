/// <summary>
/// Asks for the levels and scores the server holds for a player; answered by FriendInfoResponse.
/// </summary>
public class GetFriendInfoRequest : ServerRequest
{
    public string partner;

    GetFriendInfoRequest() : base("friendInfo") { }

    public static GetFriendInfoRequest GetGetFriendInfoRequest(string deviceId, string partnerName)
    {
        return new GetFriendInfoRequest { user = deviceId, partner = partnerName };
    }
}
