using System;

/// <summary>
/// When a bonus was last used and its day in the streak; a one-time bonus is allowed until used.
/// </summary>
public class BonusHistory
{
    public DateTime lastUsed;
    public int chainedUse;
    public bool oneTimeAllowed = true;

    public BonusHistory()
    {
    }

    public BonusHistory(DateTime lastUsed, int chainedUse)
    {
        this.lastUsed = lastUsed;
        this.chainedUse = chainedUse;
    }
}
