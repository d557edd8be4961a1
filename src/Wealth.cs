/*
 * Keeps the player's currency amounts and one-time enchant flags in PlayerPrefs behind the
 * PlayerWealth interface, while static shortcuts forward to whatever playerWealth currently holds.
 * Amounts sit under "wealth"+type keys and enchants under "enchant"+type; Set saves and notifies
 * IntegrationCallbacks on every change. Consume refuses to go below zero, and AddLocally adds
 * without any cap.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's rubies and enchants (no ads, premium account), kept in PlayerPrefs; no lives.
/// </summary>
public class Wealth : PlayerWealth
{
    /// <summary>
    /// All the static helpers go through this field, so assigning another PlayerWealth redirects
    /// them.
    /// </summary>
    public static PlayerWealth playerWealth = new Wealth();

    public static void Init()
    {
        playerWealth = new Wealth();
    }

    public static void OnAuthorized()
    {
        IntegrationCallbacks.OnRubiesChanged();
    }

    public static int Get(WealthType type)
    {
        return playerWealth.Get(type);
    }

    public static bool Consume(WealthType type, int value, TransactionType tx)
    {
        return playerWealth.Consume(type, value, tx);
    }

    public static bool IsNoAdsAccount()
    {
        // A premium account counts as ad-free even without the NO_ADS enchant.
        return playerWealth.HasEnchant(WealthType.NO_ADS) || IsPremiumAccount();
    }

    public static bool IsPremiumAccount()
    {
        return playerWealth.HasEnchant(WealthType.PREMIUM_ACCOUNT);
    }

    public static void CheckCurrentIncome()
    {
    }

    public static void ReturnLife()
    {
    }

    int PlayerWealth.Get(WealthType type)
    {
        return PlayerPrefs.GetInt("wealth" + type, 0);
    }

    void PlayerWealth.Set(WealthType type, int amount)
    {
        PlayerPrefs.SetInt("wealth" + type, amount);
        PlayerPrefs.Save();
        IntegrationCallbacks.OnRubiesChanged();
    }

    bool PlayerWealth.HasEnchant(WealthType type)
    {
        // An enchant counts only when it is stored as exactly 1; a missing key reads as 0.
        return PlayerPrefs.GetInt("enchant" + type, 0) == 1;
    }

    void PlayerWealth.GiveEnchant(WealthType type)
    {
        PlayerPrefs.SetInt("enchant" + type, 1);
        PlayerPrefs.Save();
    }

    bool PlayerWealth.Consume(WealthType type, int value, TransactionType tx)
    {
        // Cast to the interface because Get and Set are explicit implementations and can't be
        // called through this directly.
        PlayerWealth w = this;
        int have = w.Get(type);
        // For example, with 5 rubies, consuming 7 returns false and changes nothing, while
        // consuming 5 leaves 0.
        if (value > have) {
            return false;
        }
        Debug.Log(tx + ": -" + value + " " + type);
        w.Set(type, have - value);
        return true;
    }

    public DateTime LastHeartIncrease { get; set; }

    void PlayerWealth.AddLocally(WealthType type, int amount, TransactionType tx, DateTime when)
    {
        PlayerWealth w = this;
        Debug.Log(tx + ": +" + amount + " " + type + " at " + when);
        w.Set(type, w.Get(type) + amount);
    }
}
