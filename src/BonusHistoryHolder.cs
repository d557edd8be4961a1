/*
 * Maps bonus ids to their histories and converts them to and from text, one line per bonus.
 * Serialize writes the last use as ticks, and Deserialize reads them back as a UTC DateTime. The
 * streak day and the one-time flag are kept as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The bonus histories by id; text form: a line "id lastUsedTicks chainedUse oneTimeAllowed" each.
/// </summary>
public class BonusHistoryHolder
{
    Dictionary<string, BonusHistory> histories = new Dictionary<string, BonusHistory>();

    public BonusHistory GetHistory(string bonusId)
    {
        BonusHistory history;
        // An unknown id leaves history null. Bonus.Process reads null as day 0.
        histories.TryGetValue(bonusId, out history);
        return history;
    }

    public void AddHistory(string bonusId, BonusHistory history)
    {
        // Adding an id that already exists replaces its history.
        histories[bonusId] = history;
    }

    public string Serialize()
    {
        return string.Join("\n", histories.Select(h => h.Key + " " + h.Value.lastUsed.Ticks + " " + h.Value.chainedUse + " " + h.Value.oneTimeAllowed));
    }

    public static BonusHistoryHolder Deserialize(string text)
    {
        var holder = new BonusHistoryHolder();
        foreach (var line in text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
            // Fields are read by position: id, ticks, chainedUse, oneTimeAllowed. For example,
            // "daily 0 2 True" gives day 2 with the one-time use still allowed.
            var p = line.Split(' ');
            holder.AddHistory(p[0], new BonusHistory(new DateTime(long.Parse(p[1]), DateTimeKind.Utc), int.Parse(p[2])) { oneTimeAllowed = bool.Parse(p[3]) });
        }
        return holder;
    }
}
