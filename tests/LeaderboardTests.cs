/*
 * These tests check leaderboard and achievement reporting through the Local social platform, whose
 * Scores and Achievements dictionaries record what was sent. Log captures console output during an
 * action so that the text printed by the leaderboard UI calls can be checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class LeaderboardTests
{
    static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // The old writer is restored in finally, so a throwing action does not leave the console
        // redirected.
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void SignedInWithGoogleAWonLevelsScoreIsOnItsLeaderboard()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            host.Execute("click SignIn");
            host.Wait(1);
            host.Execute("click Login/Google");
            host.Wait(1);
            // Signing in closes the login popup and enables leaderboards.
            Assert.Null(GameHost.Find("LoginPopup(Clone)"));
            Assert.True(Integration.EnabledLeaderboards());
            host.Execute("click Play");
            host.Wait(2);
            The.gameLogic.AddScoreNoMult(3060, The.gameLogic.gameObject, ColorKind.Random);
            host.Wait(2);
            // The 3060 added points win the level, and the reported score is 23060 on the level-1
            // board.
            Assert.Equal(23060, Local.Scores["lb_first_1"]);
            // The mission popup's Leaderboard button opens the board for level 2, which has no
            // scores yet.
            Assert.Contains("Leaderboard lb_first_2: no scores", Log(() => host.Execute("click MissionPopup(Clone)/Leaderboard")));
            Integration.ReportCampaignCompleted(Campaign.FirstCampaign);
            Assert.Equal(100, Local.Achievements["ach_first_done"]);
            Assert.Contains("ach_first_done 100%", Log(LeaderboardAchievementService.ShowUI));
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void NothingIsReportedWhenNotSignedIn()
    {
        TestGame.Reset();
        Social.Active = new Local();
        LeaderboardAchievementService.instance = new LeaderboardAchievementGooglePlus();
        LeaderboardAchievementService.instance.Init();
        LeaderboardAchievementService.PublishScore("FirstCampaign", 1, 10);
        LeaderboardAchievementService.UnlockAchievement("FirstCampaign", 0);
        // Without a sign-in, publishing and unlocking record nothing.
        Assert.False(LeaderboardAchievementService.IsAuthenticated());
        Assert.Empty(Local.Scores);
        Assert.Empty(Local.Achievements);
    }

    /// <summary>
    /// The Puzzle game id maps to its own board name. Any other game id, and the unmapped Forest
    /// campaign, fall back to LEAD_ plus the upper-cased campaign and level.
    /// </summary>
    [Theory]
    [InlineData("Puzzle", "lb_first_2")]
    [InlineData("Other", "LEAD_FIRSTCAMPAIGN2")]
    public void IdsComeFromTheGamesMapsElseTheirDefaultNames(string game, string board)
    {
        TestGame.Reset();
        GlobalSetup.gameId = game;
        bool? signedIn = null;
        LeaderboardAchievementService.Init(ok => signedIn = ok);
        Assert.True(signedIn);
        Assert.Equal("local", LeaderboardAchievementService.GetUserId());
        LeaderboardAchievementService.PublishScore("FirstCampaign", 2, 70);
        LeaderboardAchievementService.PublishScore("Forest", 1, 80);
        Assert.Equal(70, Local.Scores[board]);
        Assert.Equal(80, Local.Scores["LEAD_FOREST1"]);
    }

    [Fact]
    public void GameCenterUsesLeadAndAchIdsAndResetsAchievements()
    {
        TestGame.Reset();
        LeaderboardAchievementService.Init(ok => { });
        // After Init, the instance is swapped for the Game Center one. Lower-case forest becomes
        // LEAD_FOREST3 and ACH_FOREST0.
        LeaderboardAchievementService.instance = new LeaderboardAchievementGameCenter();
        LeaderboardAchievementService.PublishScore("forest", 3, 9);
        LeaderboardAchievementService.UnlockAchievement("forest", 0);
        Assert.Equal(9, Local.Scores["LEAD_FOREST3"]);
        Assert.Equal(100, Local.Achievements["ACH_FOREST0"]);
        Assert.Contains("Leaderboard LEAD_FOREST3: Local user 9", Log(() => LeaderboardAchievementService.ShowLeaderboard("forest", 3)));
        // Resetting the achievement progress clears every recorded achievement.
        new GameObject().AddComponent<LeaderboardAchievementService>().ResetAchievementProgress();
        Assert.Empty(Local.Achievements);
    }
}
