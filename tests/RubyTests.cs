/*
 * Tests turning rubies into gold and stars, through the exchange popups and through the
 * Integration conversion methods directly. Fresh resets the game, installs a default save and a
 * payment service, and grants the given rubies locally. Click sends OnClick to a found object and
 * runs the engine for half a second. The host-driven tests start a real game, close the item popup
 * shown at start, and expect 15 rubies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RubyTests
{
    static int Rubies => Wealth.Get(WealthType.RUBIES);
    static string Text(string path) => GameHost.Find(path).GetComponent<UILabel>().text;

    static void Fresh(int rubies)
    {
        TestGame.Reset();
        The.progress = Progress.CreateDefaultSave();
        Payments.CreatePaymentService(new GameObject("Store"));
        Wealth.playerWealth.AddLocally(WealthType.RUBIES, rubies, TransactionType.Bonus, DateTime.UtcNow);
    }

    static void Click(string path)
    {
        GameHost.Find(path).SendMessage("OnClick");
        EngineLoop.Run(0.5f);
    }

    [Fact]
    public void ExchangeButtonTurnsRubiesIntoGold()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            host.Execute("click SmallItemPopup(Clone)/Close");
            Assert.Equal(15, Rubies);
            host.Execute("click Gold");
            host.Wait(1);
            // One ruby exchanges for 1000 gold, and the gold screen closes only after the reward
            // popup is closed.
            Assert.Equal("1 [ruby]", Text("BuyGoldScreenNew(Clone)/Rubies"));
            Assert.Equal("Exchange rubies", Text("BuyGoldScreenNew(Clone)/Exchange/Label"));
            host.Execute("click BuyGoldScreenNew(Clone)/Exchange");
            Assert.Equal(14, Rubies);
            Assert.Equal(1000, ProgressLogic.GetCurrentGold());
            Assert.Equal("You got 1000 gold!", Text("SmallItemPopup(Clone)/Text"));
            Assert.NotNull(GameHost.Find("BuyGoldScreenNew(Clone)"));
            host.Execute("click SmallItemPopup(Clone)/Close");
            host.Wait(0.5f);
            Assert.Null(GameHost.Find("BuyGoldScreenNew(Clone)"));
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void GoldPopupBuysTheShortfallOrOpensTheShop()
    {
        Fresh(1);
        bool converted = false;
        // A shortfall of 0 gold is still priced at one ruby; exchanging it runs the callback and
        // closes the popup without showing a reward popup.
        BuyGoldScreenNew.ShowPopup(0, null, null, () => converted = true);
        EngineLoop.Run(0.5f);
        Assert.Equal("1 [ruby]", Text("BuyGoldScreenNew(Clone)/Rubies"));
        Assert.Equal("Exchange rubies and buy", Text("BuyGoldScreenNew(Clone)/Exchange/Label"));
        Click("BuyGoldScreenNew(Clone)/Exchange");
        Assert.True(converted);
        Assert.Null(GameHost.Find("BuyGoldScreenNew(Clone)"));
        Assert.Null(GameHost.Find("SmallItemPopup(Clone)"));
        // A 5500 gold shortfall is priced at 5 rubies; with none left, Exchange opens the ruby
        // shop instead, and the 1000 gold from the first exchange remains.
        BuyGoldScreenNew.ShowPopup(5500);
        EngineLoop.Run(0.5f);
        Assert.Equal("5 [ruby]", Text("BuyGoldScreenNew(Clone)/Rubies"));
        Click("BuyGoldScreenNew(Clone)/Exchange");
        Assert.NotNull(GameHost.Find("BuyScreenNew(Clone)"));
        Assert.Equal(0, Rubies);
        Assert.Equal(1000, ProgressLogic.GetCurrentGold());
    }

    [Fact]
    public void StarsPopupExchangesTheRubiesItIsGiven()
    {
        Fresh(12);
        // The popup spends the 12 rubies set on it, leaving none.
        BuyStarsPopup.ShowPopup().SetRubies(12);
        EngineLoop.Run(0.5f);
        Assert.Equal("12 [ruby]", Text("BuyStarsPopup(Clone)/Rubies"));
        Click("BuyStarsPopup(Clone)/Exchange");
        Assert.Equal(0, Rubies);
    }

    /// <summary>
    /// Each row gives the conversion kind, its argument, the starting rubies, and the expected
    /// success, rubies left, gold and stars bought. Successful rows show 10 rubies buying 10000
    /// gold, Pack50 costing 50 rubies for 52500 gold, star pack 5 costing 25 rubies for 5 stars,
    /// and 12 rubies buying 2 stars. Asking for more than is held, for 0, or for pack 99 or star
    /// pack 3 fails and leaves the rubies untouched.
    /// </summary>
    [Theory]
    [InlineData("gold", 0, 10, false, 10, 0, 0)]
    [InlineData("gold", 11, 10, false, 10, 0, 0)]
    [InlineData("gold", 10, 10, true, 0, 10000, 0)]
    [InlineData("pack", 99, 600, false, 600, 0, 0)]
    [InlineData("pack", (int)GoldPack.Pack100, 60, false, 60, 0, 0)]
    [InlineData("pack", (int)GoldPack.Pack50, 60, true, 10, 52500, 0)]
    [InlineData("starpack", 3, 100, false, 100, 0, 0)]
    [InlineData("starpack", 5, 20, false, 20, 0, 0)]
    [InlineData("starpack", 5, 30, true, 5, 0, 5)]
    [InlineData("stars", 0, 12, false, 12, 0, 0)]
    [InlineData("stars", 12, 12, true, 0, 0, 2)]
    public void ConversionsRefuseOrPayAtTheirRates(string kind, int arg, int rubies, bool ok, int left, int gold, int stars)
    {
        Fresh(rubies);
        bool done = kind == "gold" ? Integration.ConvertRubies(arg)
            : kind == "pack" ? Integration.ConvertRubiesToGold((GoldPack)arg)
            : kind == "starpack" ? Integration.ConvertRubiestoStarsWithBonus(arg)
            : Integration.ConvertRubiesToStars(arg);
        // StarsBought is a private static field, read by reflection to sum the bought stars across
        // campaigns.
        var bought = (Dictionary<Campaign, int>)typeof(ProgressLogic).GetField("StarsBought", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Equal((ok, left, gold, stars), (done, Rubies, ProgressLogic.GetCurrentGold(), bought.Values.Sum()));
    }

    [Fact]
    public void StarPacksAnswerAfterTheFade()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            host.Execute("click SmallItemPopup(Clone)/Close");
            host.Execute("click Stars");
            // The third pack button is found before the screen fades in and is active 0.45 seconds
            // later; clicking it opens a view where Pack2 shows 9 stars with a 1-star bonus,
            // instead of opening the ruby shop.
            var pack = GameHost.Find("BuyStarsScreenPopup(Clone)").GetComponent<BuyStarsScreenPopup>().buyGold[2];
            host.Wait(0.45f);
            Assert.True(pack.activeSelf);
            pack.SendMessage("OnClick");
            Assert.Null(GameHost.Find("BuyScreenNew(Clone)"));
            host.Wait(1);
            Assert.Equal("9 [star]", Text("Pack2/Money"));
            Assert.Equal("+1 [star]", Text("Pack2/BonusButton/BonusLabel"));
            // Pack0 buys 2 stars for 10 of the 15 starting rubies.
            Click("Pack0");
            Assert.Equal("You got 2 stars!", Text("SmallItemPopup(Clone)/Text"));
            Assert.Equal(5, Rubies);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void ShopAnswersUnpaidAndWaitingPopupClosesOnRubies()
    {
        Fresh(0);
        // Rubies arriving while the waiting popup is open close it with a reward message; in the
        // shop, an unpaid 25-ruby pack shows a payment error and the count stays at 5.
        WaitingRubyPopup.ShowPopup();
        EngineLoop.Run(0.5f);
        Wealth.playerWealth.AddLocally(WealthType.RUBIES, 5, TransactionType.Bonus, DateTime.UtcNow);
        EngineLoop.Run(0.5f);
        Assert.Null(GameHost.Find("WaitingRubyPopup(Clone)"));
        Assert.Equal("You got 5 rubies!", Text("SmallItemPopup(Clone)/Text"));
        WaitingRubyPopup.ShowPopup();
        EngineLoop.Run(0.5f);
        Click("BackToShop");
        Click("BuyScreenNew(Clone)/Packs/rubies_25");
        Assert.NotNull(GameHost.Find("PaymentErrorPopup(Clone)"));
        Assert.Equal(5, Rubies);
    }
}
