using System.Collections.Generic;

/// <summary>
/// Gifts and messages from friends that the ping brought.
/// </summary>
public static class Friends
{
    public static readonly List<Gift> gifts = new List<Gift>();

    public static void AddGifts(List<Gift> newGifts)
    {
        gifts.AddRange(newGifts);
    }
}
