/*
 * Parses the ping's JSON by hand and fills only the fields that are present; absent ones stay null
 * or zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

/// <summary>
/// The ping's answer: bonuses (by BonusKind name) to grant, the statistics level, and gifts.
/// </summary>
public class PingResponse
{
    public List<Bonus> bonuses;
    public int sl;
    public List<Gift> gifts;

    public static PingResponse Deserialize(string text)
    {
        var root = JsonDocument.Parse(text).RootElement;
        var p = new PingResponse();
        JsonElement e;
        if (root.TryGetProperty("bonuses", out e)) {
            // Each string must name a BonusKind exactly, since Enum.Parse throws otherwise.
            p.bonuses = e.EnumerateArray().Select(b => BonusSetup.GetBonus(Enum.Parse<BonusKind>(b.GetString()))).ToList();
        }
        if (root.TryGetProperty("sl", out e)) {
            p.sl = e.GetInt32();
        }
        if (root.TryGetProperty("gifts", out e)) {
            // Uses the save options, including the pint and string-enum converters.
            p.gifts = e.Deserialize<List<Gift>>(Saves.json);
        }
        return p;
    }
}
