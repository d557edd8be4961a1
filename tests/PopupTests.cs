/*
 * Checks the in-game popups one by one. Most tests reset the game, open a popup through its static
 * ShowPopup, find it under the shared popup parent and click its buttons; a few run a full host
 * and click through the game screens. Click sends OnClick to a child of the popup and then steps
 * the engine by 0.1 seconds, so closes and follow-up popups take effect before the asserts.
 * Callbacks passed to ShowPopup are counted to show how many times a popup runs its close action.
 */
using System;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// Prices every item as its kind name followed by " $1", so price labels can be matched
    /// exactly; only the price is overridden, and the test expects a purchase through it to end in
    /// a payment error.
    /// </summary>
    class PricedStore : AbstractPaymentService
    {
        public override string GetItemPrice(PurchaseKind kind) { return kind + " $1"; }
    }

    /// <summary>
    /// Returns the first component of type T under the popup parent, or null when none is open,
    /// which is how the tests check that a popup has closed.
    /// </summary>
    static T Popup<T>() where T : Component { return GuiBase.GetPopupParent().GetComponentInChildren<T>(); }
    static void Click(Component popup, string path) { popup.transform.FindChild(path).gameObject.SendMessage("OnClick"); EngineLoop.Step(0.1f); }

    [Fact]
    public void QuitButtonShowsTheGoalAndEndGameLosesTheLevel()
    {
        var host = TestGame.PlayFirstLevel();
        try
        {
            host.Execute("click Gui/Quit");
            // Level one's goal shown here, 1530 points, is the same score that earns its first
            // star in ProgressTests.
            Assert.Equal("Score 1530 points", Popup<QuitMissionPopup>().text.text);
            host.Execute("click QuitMissionPopup(Clone)/Close");
            Assert.Null(Popup<QuitMissionPopup>());
            Assert.False(The.gameLogic.ended);
            host.Execute("click Gui/Quit");
            // EndGame, unlike Close, ends the game and counts one failure of level 1; the map
            // scene 3 then opens with a mission popup.
            host.Execute("click EndGame");
            Assert.Null(Popup<QuitMissionPopup>());
            Assert.True(The.gameLogic.ended);
            Assert.Equal(1, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).TimesFailed);
            host.Wait(1);
            Assert.Equal(3, Application.loadedLevel);
            Assert.NotNull(Popup<MissionPopup>());
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void QuitPopupShowsTheMonsterPicture()
    {
        TestGame.Reset();
        The.level = CampaignConfig.GetCampaign(Campaign.FirstCampaign).Levels[0];
        QuitMissionPopup.ShowPopup(The.level);
        Assert.Equal("VersusSmallApprentice", Popup<QuitMissionPopup>().unitTexture.sprite2D.name);
    }

    [Fact]
    public void LoginButtonSignsInWithThePartnerOnce()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            host.Execute("click SignIn");
            host.Wait(1);
            host.Execute("click Login/Google");
            host.Wait(2);
            Assert.Null(Popup<LoginPopup>());
            Assert.Equal(PartnerKind.GooglePlus, Auth.currentAuth.GetPartnerKind());
            host.Execute("click SignIn");
            Assert.Null(Popup<LoginPopup>());
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void PremiumPopupShowsPricesAndAnUnpaidPurchaseGrantsNothing()
    {
        TestGame.Reset();
        The.paymentService = new GameObject("Store").AddComponent<PricedStore>();
        int closed = 0;
        // NoAdsPopup.ShowPopup opens a PremiumPopup rather than a NoAdsPopup; the unpaid premium
        // click shows a payment error, grants no no-ads status and runs the close callback once.
        NoAdsPopup.ShowPopup(() => closed++);
        var popup = Popup<PremiumPopup>();
        Assert.IsNotType<NoAdsPopup>(popup);
        Assert.Equal("premium_account $1", popup.PremiumPrice.text);
        Assert.Equal("no_ads $1", popup.NoAdsPrice.text);
        Click(popup, "Premium");
        Assert.NotNull(Popup<PaymentErrorPopup>());
        Assert.False(Wealth.IsNoAdsAccount());
        Assert.Equal(1, closed);
        // ShowPremiumAndAdsPopup does open a NoAdsPopup; its Free button closes it and runs the
        // callback, bringing the count to 2.
        NoAdsPopup.ShowPremiumAndAdsPopup(() => closed++);
        Click(Popup<NoAdsPopup>(), "Free");
        Assert.Equal(2, closed);
        Assert.Null(Popup<NoAdsPopup>());
        // Once the player owns the NO_ADS enchant, ShowPopup opens nothing.
        Wealth.playerWealth.GiveEnchant(WealthType.NO_ADS);
        NoAdsPopup.ShowPopup();
        Assert.Null(Popup<PremiumPopup>());
    }

    [Theory]
    [InlineData("Yes", 1, 0)]
    [InlineData("No", 1, 0)]
    [InlineData("Close", 0, 1)]
    public void RateGamePopupButtons(string button, int rated, int later)
    {
        TestGame.Reset();
        int closes = 0;
        RateGamePopup.ShowPopup(() => closes++);
        EngineLoop.Step(0.1f);
        Click(Popup<RateGamePopup>(), button);
        Assert.Null(Popup<RateGamePopup>());
        Assert.Equal(rated, PlayerPrefs.GetInt("rated", 0));
        Assert.Equal(later, closes);
        Assert.Equal(button == "Yes", Application.openedURLs.Contains("market://details?id=" + The.config.bundleID));
        ZenmerexHelper.CheckRate();
        Assert.Equal(rated == 0, Popup<RateGamePopup>() != null);
    }

    [Fact]
    public void TutorialPagesThenClose()
    {
        TestGame.Reset();
        int closes = 0;
        TutorialPopup.ShowPopup(() => closes++);
        var popup = Popup<TutorialPopup>();
        EngineLoop.Step(0.1f);
        // The first page is active at the start; the first Next switches to the second page, and
        // Next on that last page closes the tutorial and runs its callback once.
        Assert.True(popup.tutorials[0].activeSelf && !popup.tutorials[1].activeSelf);
        Click(popup, "Pages/Next");
        Assert.True(!popup.tutorials[0].activeSelf && popup.tutorials[1].activeSelf);
        Click(popup, "Pages/Next");
        Assert.Equal(1, closes);
        Assert.Null(Popup<TutorialPopup>());
    }

    [Fact]
    public void WaitingPopupsKeepOneInstance()
    {
        TestGame.Reset();
        Payments.CreatePaymentService(new GameObject("Store"));
        // After the share-waiting popup opens, no PopupBlockedPopup is open, and repeated
        // ShowPopup calls keep a single instance of each waiting popup.
        PopupBlockedPopup.ShowPopup();
        WaitingForSharePopup.ShowPopup();
        WaitingForSharePopup.ShowPopup();
        EngineLoop.Step(0.1f);
        Assert.Null(Popup<PopupBlockedPopup>());
        Assert.Single(GuiBase.GetPopupParent().GetComponentsInChildren<WaitingForSharePopup>());
        WaitingForSharePopup.CloseShareInfoPopup();
        WaitingRubyPopup.ShowPopup();
        WaitingRubyPopup.ShowPopup();
        EngineLoop.Step(0.1f);
        Assert.Single(GuiBase.GetPopupParent().GetComponentsInChildren<WaitingRubyPopup>());
        // Receiving 25 rubies closes the ruby-waiting popup and announces the amount; a reopened
        // one closes through BackToShop, which opens the shop.
        Wealth.playerWealth.AddLocally(WealthType.RUBIES, 25, TransactionType.PurchaseRubies, DateTime.UtcNow);
        EngineLoop.Step(0.1f);
        Assert.Null(Popup<WaitingRubyPopup>());
        Assert.Equal("You got 25 rubies!", Popup<SmallItemPopup>().text.text);
        WaitingRubyPopup.ShowPopup();
        Click(Popup<WaitingRubyPopup>(), "BackToShop");
        Assert.Null(Popup<WaitingRubyPopup>());
        Assert.NotNull(Popup<BuyScreenNew>());
    }

    [Theory]
    [InlineData(typeof(NotEnoughGoldPopup))]
    [InlineData(typeof(PaymentErrorPopup))]
    [InlineData(typeof(PickAFriendPopup))]
    public void PopupOpensAndItsCloseButtonRunsOnCloseOnce(Type type)
    {
        TestGame.Reset();
        int closes = 0;
        // Reflection calls each type's static ShowPopup with the counting callback; the Close
        // click plus the extra Close call must still run the callback only once and leave no
        // IngamePopup open.
        type.GetMethod("ShowPopup").Invoke(null, new object[] { (Action)(() => closes++) });
        var popup = Array.Find(GuiBase.GetPopupParent().GetComponentsInChildren<IngamePopup>(), p => p.GetType() == type);
        Click(popup, "Close");
        popup.Close();
        Assert.Equal(1, closes);
        Assert.Null(Popup<IngamePopup>());
    }
}
