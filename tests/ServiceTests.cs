/*
 * Runs the game's start-up, saving and payment-partner flows against the test host's server and
 * checks their effects on static game state, player prefs and the server's stored save. Each test
 * starts from `TestGame.Reset`, either through `TestGame.Start` or through `Boot`. `Boot` runs a
 * setup action before the host starts. Most tests then advance time with `host.Wait` before
 * asserting, and each stops the host in a `finally` block.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// The server keys saves by this device identifier, and the expected auth uid and stored prefs
    /// are built from it.
    /// </summary>
    static string Id => SystemInfo.deviceUniqueIdentifier;

    /// <summary>
    /// The setup action runs after the reset and before the host starts, so its changes to the
    /// device id, prefs or callbacks survive into start-up. Reversing the order would wipe them.
    /// Unlike `TestGame.Start`, this helper also waits 2 before returning.
    /// </summary>
    static GameHost Boot(Action before)
    {
        TestGame.Reset();
        before();
        var host = new GameHost();
        host.Start(null);
        host.Wait(2);
        return host;
    }

    [Fact]
    public void InitAgainstTheServerEndsWithProgressReady()
    {
        var host = TestGame.Start();
        try
        {
            int ready = 0;
            IntegrationCallbacks.OnProgressReady += () => ready++;
            host.Wait(2);
            // A single initialization should end with saves ready, the progress-ready callback
            // fired exactly once, the Play Store payment service and an auth uid of
            // "PlaystoreAndroid-" followed by the device id.
            Assert.True(Saves.isReady);
            Assert.Equal(1, ready);
            Assert.NotNull(The.progress);
            Assert.IsType<AndroidPlayStore>(The.paymentService);
            Assert.Equal("PlaystoreAndroid-" + Id, Auth.currentAuth.uid);
            Assert.Equal(Id, PlayerPrefs.GetString("DeviceUniqueIdentifier46"));
            Assert.NotEqual("", host.Server.GetSave(Id));
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void OnlineSavesTakesTheBetterOfTheLocalAndTheServerSave()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            ProgressLogic.SetLevelCompletedRaw(Campaign.FirstCampaign, 1, 100);
            // Level 1 at 100 is pushed to the server, and the local save is then overwritten with
            // a default save. The campaign reload must bring back 100 from the server.
            Saves.SaveProgressToServer();
            Saves.SaveProgress(Progress.CreateDefaultSave(), false, true, true);
            ScenesLogic.SetCampaignGameType();
            host.Wait(2);
            Assert.Equal(100, ProgressLogic.GetLevelScores(Campaign.FirstCampaign, 1));
            ProgressLogic.SetLevelCompletedRaw(Campaign.FirstCampaign, 2, 100);
            // Level 2 is saved only locally this time. After the reload, the server's own save
            // must count 2 completed levels, so the local copy was sent up.
            Saves.SaveProgress();
            ScenesLogic.SetCampaignGameType();
            host.Wait(2);
            Assert.Equal(2, ProgressLogic.GetTotalCompletedLevelsCount(Saves.LoadProgressFromBytes(Encoding.UTF8.GetBytes(host.Server.GetSave(Id)))));
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void InitThrowsForAMissingHookBeforeMarkingAnything()
    {
        TestGame.Reset();
        var gifts = IntegrationCallbacks.ShowGiftsAndBonusesPopup;
        // Only the gifts hook is missing here. It is restored before `OnRubiesChanged` is cleared,
        // so each throw is caused by one missing hook.
        IntegrationCallbacks.ShowGiftsAndBonusesPopup = null;
        Assert.Throws<Exception>(() => Integration.Init());
        IntegrationCallbacks.ShowGiftsAndBonusesPopup = gifts;
        IntegrationCallbacks.OnRubiesChanged = null;
        Assert.Throws<Exception>(() => Integration.Init());
        // After both failed calls the instance and the device id are still null, so the hook check
        // happens before anything is set.
        Assert.Null(Integration.instance);
        Assert.Null(GlobalSetup.deviceID);
        IntegrationCallbacks.OnRubiesChanged = () => { };
        Integration.Init();
        Assert.NotNull(Integration.instance);
    }

    [Fact]
    public void ADifferentStoredDeviceIdTakesTheNextSlot()
    {
        TestGame.Reset();
        // The base key holds "old", which differs from the current id, so the id goes to the key
        // with one "x" appended. The "xx" slot keeps "older".
        PlayerPrefs.SetString("DeviceUniqueIdentifier46", "old");
        PlayerPrefs.SetString("DeviceUniqueIdentifier46xx", "older");
        Integration.Init();
        Assert.Equal(Id, PlayerPrefs.GetString("DeviceUniqueIdentifier46x"));
        Assert.Equal("older", PlayerPrefs.GetString("DeviceUniqueIdentifier46xx"));
        Assert.Equal(Id, GlobalSetup.deviceID);
    }

    [Fact]
    public void WithoutAnAccountTheGameGoesOnOffline()
    {
        string failed = null;
        // An empty device identifier makes authorization fail, and the failure message is captured
        // through the connection-failed hook.
        var host = Boot(() => { SystemInfo.deviceUniqueIdentifier = ""; IntegrationCallbacks.OnConnectionFailed = s => failed = s; });
        try
        {
            Assert.Equal("Failed to authorize", failed);
            // Auth counts as ready even with no current auth, and saves still become ready. No
            // device id key is written.
            Assert.Null(Auth.currentAuth);
            Assert.True(Auth.isReady);
            Assert.Contains("FailedToAuthorize", StatisticCollector.events);
            Assert.True(Saves.isReady);
            Assert.False(PlayerPrefs.HasKey("DeviceUniqueIdentifier46"));
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void ASecondInitReplaysOnlyThePostLoginSteps()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            int ready = 0, gifts = 0;
            IntegrationCallbacks.OnProgressReady = () => ready++;
            IntegrationCallbacks.ShowGiftsAndBonusesPopup = () => gifts++;
            var service = The.paymentService;
            // Init on an already started game fires progress-ready and the gifts popup once each
            // and keeps the same payment service instance.
            Integration.Init();
            host.Wait(1);
            Assert.Equal((1, 1), (ready, gifts));
            Assert.Same(service, The.paymentService);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void ThePingBringsBonusesStatisticsLevelAndGiftsAndBacksOffWhenOverloaded()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            int rubies = Wealth.Get(WealthType.RUBIES);
            // A VIP rubies bonus, a life gift and statistics level 10 are queued together. After
            // one wait, rubies must rise by 100, one gift must arrive, and the statistics level
            // must switch on full request logging.
            host.Server.QueueBonus(Id, "VipBonusRubies");
            host.Server.QueueGift(Id, "LIFE", "Ann", "hi");
            host.Server.StatisticsLevel = 10;
            host.Wait(21);
            Assert.Equal(rubies + 100, Wealth.Get(WealthType.RUBIES));
            Assert.Single(Friends.gifts);
            Assert.Equal(10, StatisticsSetup.levelOfStatistic);
            Assert.True(HTTP.Request.LogAllRequests && HTTP.Request.VerboseLogging);
            host.Server.StatisticsLevel = 0;
            host.Wait(21);
            // The gift count stays at one after the next wait, so a delivered gift is not
            // delivered again.
            Assert.Single(Friends.gifts);
            host.Server.Overloaded = true;
            host.Wait(21);
            host.Server.Overloaded = false;
            // This gift is queued right after an overloaded reply. It is still missing after one
            // wait and arrives only after the longer one.
            host.Server.QueueGift(Id, "GIFT", "Bob", "hi");
            host.Wait(21);
            Assert.Single(Friends.gifts);
            host.Wait(100);
            Assert.Equal(2, Friends.gifts.Count);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void SwitchingPartnerHandsOverTheLocalSaveOrReplacesTheService()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            var store = The.paymentService;
            string hash;
            // The hash of the current local save must be handed to each partner service the game
            // switches to.
            Saves.GetSaveTextAndHash(Saves.LoadSave(false), out hash);
            Integration.SwitchPaymentSystem(PartnerKind.Facebook);
            var facebook = Assert.IsType<FacebookPlugin>(The.paymentService);
            Assert.Equal(hash, facebook.localHash);
            Assert.NotNull(facebook.localProgress);
            host.Wait(1);
            Assert.Equal(PartnerKind.Facebook, Auth.currentAuth.partner);
            Integration.SwitchPaymentSystem(PartnerKind.GooglePlus);
            var google = Assert.IsType<GooglePlus>(The.paymentService);
            Assert.Equal(hash, google.localHash);
            host.Wait(1);
            // The bool checks use Unity's object test. The store and Facebook objects still exist
            // after the switch to Google+, but the Google+ service is gone once the game switches
            // to cheats.
            Assert.True(store && facebook);
            Assert.Equal(PartnerKind.GooglePlus, Auth.currentAuth.partner);
            Integration.SwitchPaymentSystem(PartnerKind.Cheats);
            Assert.IsType<CheatsPaymentService>(The.paymentService);
            Assert.Equal(PartnerKind.Cheats, PartnerSetup.partner);
            host.Wait(1);
            Assert.False(google);
            var cheats = The.paymentService;
            // Switching from cheats to the Play Store leaves the cheats service in place.
            Integration.SwitchPaymentSystem(PartnerKind.PlaystoreAndroid);
            Assert.Same(cheats, The.paymentService);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void AStoredPartnerLoginSwitchesToThatPartnerAtStart()
    {
        // A stored "loginPartner" of "Facebook" makes start-up switch to Facebook before saves
        // become ready.
        var host = Boot(() => PlayerPrefs.SetString("loginPartner", "Facebook"));
        try
        {
            Assert.IsType<FacebookPlugin>(The.paymentService);
            Assert.Equal(PartnerKind.Facebook, Auth.currentAuth.partner);
            Assert.True(Saves.isReady);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void TheLegacyMergeTakesTheServerSaveAndCompletesTheListedLevels()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            ProgressLogic.SetLevelCompletedRaw(Campaign.FirstCampaign, 3, 500);
            Saves.SaveProgressToServer();
            host.Wait(1);
            // The reset wipes local state while the server keeps the save with level 3 at 500. The
            // legacy setup then starts without a host.
            TestGame.Reset();
            The.setup = new SetupPet { LegacyDeviceUniqueIdentifier = true };
            The.gameKind = GameKind.Campaign;
            Integration.Init();
            // With no host running, the engine loop is stepped directly: at most 300 steps of
            // 0.05, or 15 seconds of game time.
            for (int i = 0; i < 300 && !Saves.isReady; i++) EngineLoop.Step(0.05f);
            Assert.True(Saves.isReady);
            // The merge must complete level 1 within the asserted range, keep 500 for level 3,
            // count 3 levels and set the processed flag.
            Assert.InRange(ProgressLogic.GetLevelScores(Campaign.FirstCampaign, 1), 20000, 29999);
            Assert.Equal(500, ProgressLogic.GetLevelScores(Campaign.FirstCampaign, 3));
            Assert.Equal(3, ProgressLogic.GetTotalCompletedLevelsCount(The.progress));
            Assert.Equal(1, PlayerPrefs.GetInt("LegacyServerSaveProcessed4"));
            Assert.IsType<AndroidPlayStore>(The.paymentService);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void AFailedLegacySignInDropsTheLegacyServiceAndWaitsForTheRealOne()
    {
        var host = Boot(() => { SystemInfo.deviceUniqueIdentifier = ""; The.setup = new SetupPet { LegacyDeviceUniqueIdentifier = true }; });
        try
        {
            // When legacy sign-in fails, the legacy store component is removed from the
            // integration object.
            Assert.Null(Integration.instance.GetComponent<AndroidPlayStoreLegacy>());
            Assert.Contains("FailedToAuthorize", StatisticCollector.events);
        }
        finally { host.Stop(); }
    }
}
