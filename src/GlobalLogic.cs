using System;

/// <summary>
/// The bonuses after sign-in and the player's boosters (in the save; start counts from SpellSetup).
/// </summary>
public static class GlobalLogic
{
    /// <summary>
    /// Grants the bonuses due (the VIP rubies once a UTC day) and shows the rubies got in one popup.
    /// </summary>
    public static void ShowGiftsAndBonusesPopup()
    {
        int before = Wealth.Get(WealthType.RUBIES);
        BonusSetup.GrantRegistrationBonusIfAvailable();
        BonusSetup.GrantChainedBonusIfAvailable();
        var history = BonusSetupAbstract.GetBonusHistory();
        var vipId = BonusSetup.GetBonus(BonusKind.VipBonusRubies).bonusId;
        var vip = history.GetHistory(vipId);
        if (GlobalSetup.IsVipEnabled() && Wealth.IsPremiumAccount() && (vip == null || vip.lastUsed.Date != DateTime.UtcNow.Date)) {
            BonusSetup.ProcessAndGetPremiumBonuses();
            history.AddHistory(vipId, new BonusHistory(DateTime.UtcNow, 0));
            BonusSetupAbstract.SetHistoryInPrefs(history);
        }
        foreach (var bonus in Auth.loginData.bonuses) {
            bonus.Process(history);
        }
        Auth.loginData.bonuses.Clear();
        int got = Wealth.Get(WealthType.RUBIES) - before;
        if (got > 0) {
            SmallItemPopup.ShowPopup("ruby-icon", string.Format(Localization.Get("GotRubies"), got), null);
        }
    }

    static Campaign CurrentCampaign()
    {
        return The.level.Campaign;
    }

    /// <summary>
    /// The spells the level's campaign lists in SpellSetup that can be cast on this level.
    /// </summary>
    public static bool IsSpellAvailable(SpellKind spell)
    {
        DictionaryFixed<SpellKind, int> spells;
        return The.spellSetup.AvailableSpells.TryGetValue(CurrentCampaign(), out spells) && spells.ContainsKey(spell) && CanCastNow(spell);
    }

    /// <summary>
    /// AddMoves fits a moves level, AddTime and TimeFreeze a time level; the others any level.
    /// </summary>
    public static bool CanCastNow(SpellKind spell)
    {
        switch (spell) {
            case SpellKind.AddMoves: return The.level.IsMoveLimit;
            case SpellKind.AddTime:
            case SpellKind.TimeFreeze: return The.level.IsTimeLimit;
        }
        return true;
    }

    public static int GetBoosterCount(SpellKind spell)
    {
        int count;
        return The.progress.boosters.TryGetValue(spell, out count) ? count : The.spellSetup.GetStartLevel(CurrentCampaign(), spell);
    }

    /// <summary>
    /// Adds (or with a negative count takes) boosters, saves and updates the buttons.
    /// </summary>
    public static void AddBoosters(SpellKind spell, int count)
    {
        The.progress.boosters[spell] = GetBoosterCount(spell) + count;
        Saves.SaveProgress();
        BoosterButton.UpdateAllButtons();
    }
}
