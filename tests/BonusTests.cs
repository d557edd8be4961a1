/*
 * These tests check the daily bonus rules against the bonus history stored in prefs. Each test
 * resets or starts the game and may write a history record first. It then triggers a grant and
 * checks the ruby balance and the saved chained-use counter, plus the scheduled reminder for the
 * chained bonus.
 */
using System;
using System.Linq;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// Both helpers read again on every access, so each assertion sees the state left by the call
    /// just before it.
    /// </summary>
    static int Rubies => Wealth.Get(WealthType.RUBIES);
    static BonusHistory Saved(string id) => BonusSetupAbstract.GetBonusHistory().GetHistory(id);

    [Fact]
    public void FirstStartGrantsRegistrationAndDayOne()
    {
        // A full start runs the first-launch grants, so the 15 rubies and the popup text come from
        // the registration bonus and chained day one together.
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            Assert.Equal(15, Rubies);
            Assert.Equal("You got 15 rubies!", GameHost.Find("SmallItemPopup(Clone)/Text").GetComponent<UILabel>().text);
            Assert.Equal(1, Saved("chainedBonus").chainedUse);
        }
        finally { host.Stop(); }
    }

    /// <summary>
    /// Each row gives the days since the last claim, the stored chain step, the expected rubies and
    /// the expected stored step afterwards. A claim yesterday at step 1 pays 10 and advances to 2.
    /// A claim earlier the same day pays nothing and keeps 1. Gaps of 7 days or 3 days each pay 5
    /// and reset to step 1.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, 1)]
    [InlineData(1, 1, 10, 2)]
    [InlineData(1, 7, 5, 1)]
    [InlineData(3, 3, 5, 1)]
    public void ChainedBonusFollowsTheDays(int daysAgo, int chainedUse, int rubies, int nextUse)
    {
        TestGame.Reset();
        var holder = new BonusHistoryHolder();
        holder.AddHistory("chainedBonus", new BonusHistory(DateTime.UtcNow.AddDays(-daysAgo), chainedUse));
        BonusSetupAbstract.SetHistoryInPrefs(holder);
        BonusSetup.GrantChainedBonusIfAvailable();
        Assert.Equal(rubies, Rubies);
        Assert.Equal(nextUse, Saved("chainedBonus").chainedUse);
        // A reminder more than 23 hours ahead must exist exactly when rubies were granted, and
        // must be absent otherwise.
        Assert.Equal(rubies > 0 ? 1 : 0, Notifications.scheduled.Count(n => n.when > DateTime.UtcNow.AddHours(23)));
    }

    [Fact]
    public void VipRubiesComeOnceADay()
    {
        TestGame.Reset();
        Wealth.playerWealth.GiveEnchant(WealthType.PREMIUM_ACCOUNT);
        GlobalLogic.ShowGiftsAndBonusesPopup();
        // The second popup on the same day must add nothing to the balance.
        GlobalLogic.ShowGiftsAndBonusesPopup();
        Assert.Equal(115, Rubies);
        var holder = BonusSetupAbstract.GetBonusHistory();
        // Backdating the VIP record by one day makes the next popup pay again, which raises 115 to
        // 215.
        holder.AddHistory("vipBonusRubies", new BonusHistory(DateTime.UtcNow.AddDays(-1), 0));
        BonusSetupAbstract.SetHistoryInPrefs(holder);
        GlobalLogic.ShowGiftsAndBonusesPopup();
        Assert.Equal(215, Rubies);
    }

    [Fact]
    public void RegistrationBonusIsGrantedOnce()
    {
        TestGame.Reset();
        Assert.True(BonusSetup.IsBonusAvailable(BonusKind.RegistrationBonus, BonusSetupAbstract.GetBonusHistory()));
        BonusSetup.GrantRegistrationBonusIfAvailable();
        // The repeat call must do nothing, so the balance stays at the 10 from the first grant.
        BonusSetup.GrantRegistrationBonusIfAvailable();
        Assert.Equal(10, Rubies);
        Assert.False(BonusSetup.IsBonusAvailable(BonusKind.RegistrationBonus, BonusSetupAbstract.GetBonusHistory()));
    }
}
