using System.Text.Json;

/// <summary>
/// The server's answer to GetFriendInfoRequest: the levels and scores it holds for that player.
/// </summary>
public class FriendInfoResponse
{
    public LevelsStatus campaigns;

    public static FriendInfoResponse Deserialize(string text)
    {
        return JsonSerializer.Deserialize<FriendInfoResponse>(text, Saves.json);
    }
}
