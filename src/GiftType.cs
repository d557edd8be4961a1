using UnityEngine;

/// <summary>
/// Gift message types.
/// </summary>
public enum GiftType
{
    LIFE,
    GIFT,
    ACCEPT,
    REJECT,
    UNLOCK, //set campaign unlocked
    MESSAGE //usual message
}
