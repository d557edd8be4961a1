/*
 * Tests the campaign progress rules in ProgressLogic and the helpers around it: stars from score
 * thresholds, bought stars, level and campaign unlocking, level numbering, saving and loading, and
 * the score data sent to the server or read for friends. Fresh resets the game and installs a
 * default save in The.progress, so each test that calls it starts from the same state. The first
 * test instead plays level one in a running host. Most tests record scores through
 * SetLevelCompletedRaw for a campaign and level number, then read the result back through the
 * query methods.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    const Campaign First = Campaign.FirstCampaign;

    /// <summary>
    /// Takes a 1-based level number, so L(1) is Levels[0].
    /// </summary>
    static LevelConfig L(int index) => CampaignConfig.GetCampaign(First).Levels[index - 1];

    static void Fresh()
    {
        TestGame.Reset();
        The.progress = Progress.CreateDefaultSave();
    }

    [Fact]
    public void WinningLevelOneRecordsItAndOffersLevelTwo()
    {
        var host = TestGame.PlayFirstLevel();
        try
        {
            // 3060 is level one's three-star score, so the win records three stars and makes level
            // 2 the next unlocked level.
            The.gameLogic.AddScoreNoMult(3060, The.gameLogic.gameObject, ColorKind.Random);
            host.Wait(2);
            Assert.True(ProgressLogic.IsLevelCompleted(L(1)));
            Assert.Equal(3, ProgressLogic.GetTotalStars());
            Assert.Same(L(2), ProgressLogic.GetNextUnlockedLevel());
            Assert.Equal(3, Application.loadedLevel);
            Assert.Contains("Level 2", GameHost.Show());
            // The best score must survive clearing local PlayerPrefs and reinitializing online
            // saves.
            PlayerPrefs.DeleteAll();
            OnlineSaves.Reinit();
            host.Wait(2);
            Assert.Equal(23060, ProgressLogic.GetLevelProgress(First, 1).MaxScores);
            host.Execute("click MissionPopup(Clone)/Play");
            host.Wait(2);
            Assert.Equal(2, The.level.Index);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void StarsFollowThresholdsAndTheBestScoreStays()
    {
        Fresh();
        var level = L(1);
        // Level one's thresholds are 1530, 2295 and 3060 for one, two and three stars: 1529 gives
        // 0 stars, 2294 still 1, and 3059 still 2.
        Assert.Equal(new[] { 0, 1, 1, 2, 2, 3 }, new[] { 1529, 1530, 2294, 2295, 3059, 3060 }.Select(s => ProgressLogic.GetStars(level, s)));
        ProgressLogic.SetLevelCompletedRaw(First, 1, 3060);
        // A later, lower score of 1600 does not replace the best of 3060.
        ProgressLogic.SetLevelCompletedRaw(First, 1, 1600);
        ProgressLogic.SetLevelCompletedRaw(First, 2, L(2).TargetScore);
        Assert.Equal(3060, ProgressLogic.GetLevelProgress(First, 1).MaxScores);
        // Total 4 is 3 stars from level 1 plus 1 from level 2, whose exact target score earns one
        // star.
        Assert.Equal(4, ProgressLogic.GetTotalStars());
        Assert.Equal(4, ProgressLogic.GetStarsInCampaign(First));
        Assert.Equal(2, ProgressLogic.GetCompletedLevelsCount(First));
        Assert.Equal(2, ProgressLogic.GetTotalCompletedLevelsCount(The.progress));
    }

    [Fact]
    public void BoughtStarsRaiseTheCompletedLevels()
    {
        Fresh();
        Wealth.playerWealth.AddLocally(WealthType.RUBIES, 10, TransactionType.Bonus, System.DateTime.UtcNow);
        ProgressLogic.SetLevelCompletedRaw(First, 1, 99999);
        ProgressLogic.SetLevelCompletedRaw(First, 2, L(2).TargetScore);
        // With 10 rubies, star pack 2 succeeds; the bought stars raise level 2 to 3 stars, for a
        // total of 6, while level 1's score of 99999 is unchanged.
        Assert.True(Integration.ConvertRubiestoStarsWithBonus(2));
        Assert.Equal(99999, ProgressLogic.GetLevelProgress(First, 1).MaxScores);
        Assert.Equal(3, ProgressLogic.GetStars(L(2)));
        Assert.Equal(6, ProgressLogic.GetTotalStars());
    }

    [Fact]
    public void StarsBoughtBeforeAnyWinGoToTheLevelWon()
    {
        Fresh();
        // Stars bought before any win go to the next level won: level 1 at 1530 earns one star,
        // and the two bought stars raise it to 3.
        ProgressLogic.AssignBoughtStars(2);
        The.level = L(1);
        ProgressLogic.SetLevelCompleted(First, 1, 1530);
        Assert.Equal(3, ProgressLogic.GetStars(L(1)));
    }

    [Fact]
    public void LevelsUnlockOneAfterAnotherUpToTheGamesEnd()
    {
        Fresh();
        Assert.True(ProgressLogic.IsLevelUnlocked(L(1)) && ProgressLogic.IsLevelCurrent(L(1)));
        // Before any win only level 1 is unlocked and current, and only its map can be skipped.
        Assert.Equal(UnlockState.Locked, ProgressLogic.GetLevelUnlockState(L(2)));
        Assert.True(ProgressLogic.CanSkipMap(L(1)));
        Assert.False(ProgressLogic.CanSkipMap(L(2)));
        Assert.Same(L(1), ProgressLogic.GetNextUnlockedLevel());
        Assert.Equal("FirstCampaign - #1", ProgressLogic.GetMaxUnlockedLevelAndCampaign().ToString());
        // Completing levels 5 and 3 out of order unlocks up to level 6, one past the highest
        // completed level, while level 7 stays locked.
        ProgressLogic.SetLevelCompletedRaw(First, 5, 100);
        ProgressLogic.SetLevelCompletedRaw(First, 3, 100);
        Assert.True(ProgressLogic.IsLevelUnlocked(L(6)) && ProgressLogic.IsLevelCurrent(L(6)));
        Assert.False(ProgressLogic.IsLevelUnlocked(L(7)));
        Assert.False(ProgressLogic.CanSkipMap(L(1)));
        Assert.Equal("FirstCampaign - #6", ProgressLogic.GetMaxUnlockedLevelAndCampaign().ToString());
        Assert.False(ProgressLogic.IsGameCompleted());
        // Completing level 100 completes the campaign and the game; level 100 is then no longer
        // current but remains the highest unlocked.
        ProgressLogic.SetLevelCompletedRaw(First, 100, 100);
        Assert.True(ProgressLogic.IsCampaignCompleted(First) && ProgressLogic.IsGameCompleted());
        Assert.False(ProgressLogic.IsLevelCurrent(L(100)));
        Assert.Equal("FirstCampaign - #100", ProgressLogic.GetMaxUnlockedLevelAndCampaign().ToString());
    }

    [Fact]
    public void CampaignOpensByDefaultOrByRequirements()
    {
        Fresh();
        // (Campaign)2 is registered as a test campaign that requires the first campaign and 4
        // stars.
        var second = (Campaign)2;
        var config = new CampaignConfig { Campaign = second, Requirements = { First }, levelRequirements = new LevelRequirements { Stars = 4 } };
        CampaignSetup.Campaigns.Add(second, config);
        Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(First));
        Assert.Equal(UnlockState.Locked, ProgressLogic.GetCampaignUnlockState(second));
        // Completing the first campaign moves the second from Locked to RequirementsNotMet; adding
        // level 1's win then meets its requirements and unlocks it.
        ProgressLogic.SetLevelCompletedRaw(First, 100, 100000);
        Assert.Equal(UnlockState.RequirementsNotMet, ProgressLogic.GetCampaignUnlockState(second));
        Assert.Equal(First, ProgressLogic.GetMaxUnlockedCampaign());
        ProgressLogic.SetLevelCompletedRaw(First, 1, 100000);
        Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(second));
        Assert.Equal(second, ProgressLogic.GetMaxUnlockedCampaign());
    }

    [Fact]
    public void LevelNumbersMapBothWaysWithinBounds()
    {
        Fresh();
        // Global level numbers 1 to 100 map to the first campaign and 101 gives null;
        // GetLevelNumber returns 0 for an out-of-range number or an Undefined campaign.
        Assert.Equal("FirstCampaign - #1", CampaignLevelIndex.GetCampaignLevelIndex(1).ToString());
        Assert.Equal("FirstCampaign - #100", CampaignLevelIndex.GetCampaignLevelIndex(100).ToString());
        Assert.Null(CampaignLevelIndex.GetCampaignLevelIndex(101));
        Assert.Equal(37, CampaignLevelIndex.GetLevelNumber(L(37)));
        Assert.Equal(37, L(37).IndexTotal);
        Assert.Equal(0, CampaignLevelIndex.GetLevelNumber(First, 101));
        Assert.Equal(0, CampaignLevelIndex.GetLevelNumber(Campaign.Undefined, 1));
        Assert.Equal("FirstCampaign - #4", CampaignLevelIndex.GetPrevLevelIndex(L(5)).ToString());
        Assert.Null(CampaignLevelIndex.GetPrevLevelIndex(L(1)));
        Assert.Equal("FirstCampaign - #6", CampaignLevelIndex.GetNextLevelConfig(L(5)).ToString());
        // ConstructCorrectLevelIndex treats Undefined as the first campaign but returns null
        // outside 1 to 100, while ConstructValidLevelIndex maps 250 to level 100.
        Assert.Equal("FirstCampaign - #50", CampaignLevelIndex.ConstructCorrectLevelIndex(First, 50).ToString());
        Assert.Equal("FirstCampaign - #5", CampaignLevelIndex.ConstructCorrectLevelIndex(Campaign.Undefined, 5).ToString());
        Assert.Null(CampaignLevelIndex.ConstructCorrectLevelIndex(First, 101));
        Assert.Null(CampaignLevelIndex.ConstructCorrectLevelIndex(Campaign.Undefined, 0));
        Assert.Equal("FirstCampaign - #100", CampaignLevelIndex.ConstructValidLevelIndex(First, 250).ToString());
        Assert.Null(CampaignLevelIndex.ConstructValidLevelIndex(Campaign.Undefined, 0));
        // No campaign follows the first, and the first follows None.
        Assert.Equal(Campaign.Undefined, EnumHelper.GetNextCampaign(First));
        Assert.Equal(First, EnumHelper.GetNextCampaign(Campaign.None));
    }

    [Fact]
    public void SaveComesBackAfterARestart()
    {
        Fresh();
        // A temp file name that is deleted at once gives PlayerPrefs a path with no save yet, so
        // the first load returns null.
        var file = Path.GetTempFileName();
        File.Delete(file);
        PlayerPrefs.FilePath = file;
        Assert.Null(Saves.LoadSave(false));
        ProgressLogic.SetLevelCompletedRaw(First, 1, 2000);
        ProgressLogic.GetLevelProgress(First, 2).TimesFailed = 2;
        The.progress.boosters[SpellKind.Key] = 3;
        ProgressLogic.AddArtifact(ArtifactKind.Ring);
        string hash;
        Saves.GetSaveTextAndHash(The.progress, out hash);
        // After the reset, PlayerPrefs is pointed at the same file and the progress is loaded from
        // it.
        TestGame.Reset();
        PlayerPrefs.FilePath = file;
        The.progress = Saves.LoadSave(true);
        File.Delete(file);
        Assert.True(ProgressLogic.HasArtifact(ArtifactKind.Ring) && !ProgressLogic.HasArtifact(ArtifactKind.Crown));
        Assert.Equal(2000, ProgressLogic.GetLevelProgress(First, 1).MaxScores);
        Assert.Equal(2, ProgressLogic.GetLevelProgress(First, 2).TimesFailed);
        Assert.True(ProgressLogic.IsLevelUnlocked(L(2)));
        Assert.Equal(3, The.progress.boosters[SpellKind.Key]);
        string again;
        var text = Saves.GetSaveTextAndHash(The.progress, out again);
        // Equal hashes show that the save comes back from the file unchanged.
        Assert.Equal(hash, again);
        // Empty bytes load as null; the saved text loaded as bytes is not better than the progress
        // it came from, is better than a default save, and falls behind once level 1's best score
        // rises by one point.
        Assert.Null(Saves.LoadProgressFromBytes(new byte[0]));
        var fromServer = Saves.LoadProgressFromBytes(System.Text.Encoding.UTF8.GetBytes(text));
        Assert.False(fromServer.IsBetterThan(The.progress));
        Assert.True(fromServer.IsBetterThan(Progress.CreateDefaultSave()));
        ProgressLogic.SetLevelCompletedRaw(First, 1, 2001);
        Assert.True(The.progress.IsBetterThan(fromServer));
    }

    [Fact]
    public void GoldAndScoresForTheServerAndFriends()
    {
        Fresh();
        // Gold adds up to 750, and assigning bought stars leaves it unchanged.
        ProgressLogic.AddGold(500);
        ProgressLogic.AddGold(250);
        ProgressLogic.AssignBoughtStars(5);
        Assert.Equal(750, ProgressLogic.GetCurrentGold());
        ProgressLogic.SetLevelCompletedRaw(First, 1, 2000);
        ProgressLogic.SetLevelCompletedRaw(First, 3, 1500);
        ProgressLogic.GetLevelProgress(First, 4).TimesFailed = 1;
        // Only levels with a recorded score appear in levelScores, so level 4, which has only a
        // failure, is left out; lastLevel is 3, the highest completed level.
        var info = ProgressLogic.GetAllLevelScores().levels[First];
        Assert.Equal(new[] { 1, 3 }, info.levelScores.Keys.OrderBy(k => k));
        Assert.Equal(3, info.lastLevel);
        // The friend's JSON gives 777 on level 2; a level the friend lacks, or a friend with no
        // response, scores 0.
        var friend = new FriendInfo { friendInfoResponse = FriendInfoResponse.Deserialize("{\"campaigns\":{\"levels\":{\"FirstCampaign\":{\"levelScores\":{\"2\":777},\"lastLevel\":2}}}}") };
        Assert.Equal(777, ProgressLogic.GetScore(friend, L(2)));
        Assert.Equal(0, ProgressLogic.GetScore(friend, L(3)));
        Assert.Equal(0, ProgressLogic.GetScore(new FriendInfo(), L(2)));
    }
}
