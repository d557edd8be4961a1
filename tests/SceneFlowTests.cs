/*
 * Tests the scene changes made by ScenesLogic: loading levels, quitting, replaying, moving to the
 * next level, and choosing between the map and a level. Menu resets the game, registers scenes 1,
 * 2 and 3 under the names Menu, Level and Map, loads scene 1, and then records the given number of
 * first levels as completed with a score of 9999. Run advances the engine ten steps of 0.1 seconds
 * so loads can finish. Logged swaps Console.Out for a StringWriter while an action runs and
 * restores it even if the action throws, so the tests can match log messages.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneFlowTests
{
    static LevelConfig L(int i) => CampaignConfig.GetCampaign(Campaign.FirstCampaign).Levels[i - 1];
    static void Run() { for (int i = 0; i < 10; i++) EngineLoop.Step(0.1f); }
    static string Screen => GameHost.Show();

    static void Menu(int completed)
    {
        TestGame.Reset();
        EngineLoop.RegisterScene(1, "Menu", "MainMenu"); EngineLoop.RegisterScene(2, "Level", "Game"); EngineLoop.RegisterScene(3, "Map", "MainMenu");
        Application.LoadLevel(1); Run();
        for (int i = 1; i <= completed; i++) ProgressLogic.SetLevelCompletedRaw(Campaign.FirstCampaign, i, 9999);
    }

    static void Click(string path) { GameHost.Find(path).SendMessage("OnClick"); Run(); }

    static string Logged(Action a)
    {
        var o = Console.Out; var w = new StringWriter(); Console.SetOut(w);
        try { a(); } finally { Console.SetOut(o); }
        return w.ToString();
    }

    [Fact]
    public void MenuPlayLoadsLevelThroughProgress()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(1);
            host.Execute("click MainMenu/Play");
            // The progress label reads 30% right after the click and 60% after one frame, and the
            // level scene is loaded two frames later.
            var label = GameHost.Find("MainMenu/Progress").GetComponent<UILabel>();
            Assert.Equal("30%", label.text);
            host.Frame();
            Assert.Equal("60%", label.text);
            host.Frame(); host.Frame();
            Assert.Equal(2, Application.loadedLevel);
            Assert.Equal(1, The.level.Index);
            Assert.Contains("Moves", GameHost.Show());
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void SecondLoadIsRefusedAndThereIsNoEditor()
    {
        Menu(0);
        // The level load requested while the map is still loading is refused and logged, so the
        // map scene 3 ends up loaded; the editor cannot be opened from here.
        var log = Logged(() => { ScenesLogic.LoadMap(); ScenesLogic.LoadLevel(L(1)); Run(); });
        Assert.Contains("[Error] Already loading level 2", log);
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(ScenesLogic.CanLoadEditor());
    }

    /// <summary>
    /// Quitting a campaign level returns to the map, and quitting from the menu stays there;
    /// quitting a server level goes to the menu, while the editor stays in scene 2 and logs that
    /// level 4 couldn't be loaded.
    /// </summary>
    [Theory]
    [InlineData(GameKind.Campaign, 2, 3)]
    [InlineData(GameKind.Campaign, 1, 1)]
    [InlineData(GameKind.RandomServerLevel, 2, 1)]
    [InlineData(GameKind.Editor, 2, 2)]
    public void QuitGameByKind(GameKind kind, int from, int to)
    {
        Menu(1);
        // This save, with level 1 completed, is what a server-level quit must restore in place of
        // the default save installed below.
        Saves.SaveProgress();
        if (from == 2) { ScenesLogic.LoadLevel(L(2)); Run(); }
        The.gameKind = kind;
        if (kind == GameKind.RandomServerLevel) The.progress = Progress.CreateDefaultSave();
        var log = Logged(() => { ScenesLogic.QuitGame(); Run(); });
        Assert.Equal(to, Application.loadedLevel);
        Assert.Equal(kind == GameKind.Editor, log.Contains("Level 4 couldn't be loaded"));
        if (kind == GameKind.RandomServerLevel) Assert.Equal((GameKind.Campaign, 1), (The.gameKind, ProgressLogic.GetTotalCompletedLevelsCount(The.progress)));
    }

    /// <summary>
    /// Replay offers the same level and NextLevel the following one, on the map with a mission
    /// popup, and after level 100 the game-completed popup is offered. Closing it shows the rate
    /// popup only when rated is 0, and shows the premium popup in every row.
    /// </summary>
    [Theory]
    [InlineData(false, 5, "Level 5", 0)]
    [InlineData(true, 5, "Level 6", 1)]
    [InlineData(true, 100, "completed the game", 0)]
    public void CampaignReplayAndNextOfferALevel(bool next, int level, string offered, int rated)
    {
        Menu(0);
        PlayerPrefs.SetInt("rated", rated);
        ScenesLogic.LoadLevel(L(level)); Run();
        if (next) ScenesLogic.NextLevel(); else ScenesLogic.Replay();
        Run();
        Assert.Equal(3, Application.loadedLevel);
        Assert.Contains(offered, Screen);
        Click(level == 100 ? "CompletedGamePopup(Clone)/Close" : "MissionPopup(Clone)/Close");
        Assert.Equal(rated == 0, Screen.Contains("RateGamePopup"));
        Assert.Contains("PremiumPopup", Screen);
    }

    [Fact]
    public void MissionPopupPlayLoadsTheOfferedLevel()
    {
        Menu(0);
        ScenesLogic.LoadLevel(L(3)); Run();
        ScenesLogic.NextLevel(); Run();
        Click("MissionPopup(Clone)/Play");
        Assert.Equal(4, The.level.Index);
        Assert.DoesNotContain("MissionPopup", Screen);
    }

    [Theory]
    [InlineData(GameKind.Editor)]
    [InlineData(GameKind.RandomServerLevel)]
    public void ServerAndEditorLevelsReplayAtOnce(GameKind kind)
    {
        Menu(3);
        var level = L(7);
        // Editor and server levels show 0 completed levels instead of the campaign progress, and
        // only the editor offers a way back to itself; Replay restarts the same level with a new
        // game logic and no mission popup.
        if (kind == GameKind.Editor) ScenesLogic.LoadEditorLevel(level); else ScenesLogic.LoadRandomServerLevel(level);
        Run();
        var game = The.gameLogic;
        Assert.Equal((kind, 0, level), (The.gameKind, ProgressLogic.GetTotalCompletedLevelsCount(The.progress), The.level));
        Assert.Equal(kind == GameKind.Editor, Screen.Contains("[Back to editor]"));
        ScenesLogic.Replay(); Run();
        Assert.NotEqual(game, The.gameLogic);
        Assert.Equal(level, The.level);
        Assert.DoesNotContain("MissionPopup", Screen);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(3)]
    public void LoadMapOrGameSkipsTheMapForANewPlayer(int completed)
    {
        // With no completed levels the map is skipped and level 1 starts; otherwise the campaign
        // selection opens, and picking the first campaign starts level 4, the one after the 3
        // completed.
        Menu(completed);
        ScenesLogic.LoadMapOrGame(); Run();
        if (completed == 0) { Assert.Equal((2, 1), (Application.loadedLevel, The.level.Index)); return; }
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("First campaign", Screen);
        Click("CampaignSelectionScreen(Clone)/Campaigns/FirstCampaign");
        Assert.Equal((2, 4), (Application.loadedLevel, The.level.Index));
    }

    [Theory]
    [InlineData(4, "Level 5")]
    [InlineData(100, "completed the game")]
    public void LoadNextUnlockedLevelOffersItOrCompletion(int completed, string shown)
    {
        Menu(completed);
        // The next unlocked level is offered, or the completion message once all 100 levels are
        // done.
        ScenesLogic.LoadIncompletedLevel(); Run();
        Assert.Contains(shown, Screen);
    }
}
