/*
 * Stores and restores the bonus history as one serialized string under a single PlayerPrefs key.
 */
using UnityEngine;

public class BonusSetupAbstract
{
    public static void SetHistoryInPrefs(BonusHistoryHolder historyHolder)
    {
        PlayerPrefs.SetString("bonusHistory", historyHolder.Serialize());
    }

    public static BonusHistoryHolder GetBonusHistory()
    {
        return BonusHistoryHolder.Deserialize(PlayerPrefs.GetString("bonusHistory"));
    }
}
