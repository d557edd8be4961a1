/// <summary>
/// Holds one friend info response from the server in a public field.
/// </summary>
public class FriendInfo
{
    public FriendInfoResponse friendInfoResponse;
}
