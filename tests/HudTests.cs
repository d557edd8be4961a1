/*
 * These tests check the in-level HUD. They cover the labels after the first level starts and after
 * a touch, which goal and limit panels a level's win kind and limits select, the target item
 * counters, board scaling to the camera and the star flight animation. BoardTests.Level builds a
 * level from row text and header lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    static string Label(string path) => GameHost.Find(path).GetComponent<UILabel>().text;

    [Fact]
    public void LevelHudShowsGoalAndLimitAndFollowsPlay()
    {
        var host = TestGame.PlayFirstLevel();
        try
        {
            Assert.Equal("1", Label("Gui/Level"));
            Assert.Equal("0/1530", Label("Gui/Scores/Label"));
            Assert.Equal("20", Label("Gui/Moves/Label"));
            // One touch scores 10 toward the 1530 goal and uses one of the 20 moves.
            host.Execute("touch 0 0");
            host.Wait(2);
            Assert.Equal("10/1530", Label("Gui/Scores/Label"));
            Assert.Equal("10", Label("Gui/Score/Label"));
            Assert.Equal("19", Label("Gui/Moves/Label"));
            host.Execute("click Objectives");
            host.Wait(1);
            Assert.Equal("Score 1530 points", Label("MissionPopup(Clone)/Text"));
        }
        finally { host.Stop(); }
    }

    /// <summary>
    /// Each row gives the win kind and the limit lines, the only goal panel and limit panel
    /// expected, and one label with its text. Moves and time together select TimeMoves, and no
    /// limit lines select NoLimit.
    /// </summary>
    [Theory]
    [InlineData("Scores", "moves=5", "Scores", "Moves", "Scores/Label", "0/40")]
    [InlineData("DestroyAllJelly", "time=60", "Jelly", "Time", "Jelly/Label", "Jelly left: 2")]
    [InlineData("DestroyAllChocolate", "moves=5\ntime=60", "Chocolate", "TimeMoves", "Chocolate/Label", "Chocolate left: 1")]
    [InlineData("DestroyAllMovingJelly", "", "MovingJelly", "NoLimit", "MovingJelly/Label", "Jelly left: 1")]
    [InlineData("CollectTargetItems", "time=90", "CollectTargets", "Time", "Time/Label", "1:29")]
    [InlineData("DestroyTargetItems", "moves=5", "DestroyTargets", "Moves", "DestroyTargets/TargetItem(Clone)/Count", "2")]
    [InlineData("ShowTargetItems", "moves=5\ntime=60", "ShowTargets", "TimeMoves", "TimeMoves/Moves", "5")]
    public void OneGoalPanelAndOneLimitPanelShow(string win, string limits, string goal, string limit, string label, string text)
    {
        var host = BoardTests.Level("N1j N2k N3v|N1c N2 N3", "win=" + win + "\nscore=40\ntargets=Normal:1:2\n" + limits);
        host.Wait(0.5f);
        // Shown keeps only the names whose Gui object can be found, so each assertion lists the
        // panels that are visible.
        string[] Shown(params string[] names) => names.Where(n => GameHost.Find("Gui/" + n) != null).ToArray();
        Assert.Equal(new[] { goal }, Shown("Scores", "DestroyTargets", "Jelly", "Chocolate", "MovingJelly", "CollectTargets", "ShowTargets"));
        Assert.Equal(new[] { limit }, Shown("Moves", "Time", "TimeMoves", "NoLimit"));
        // The AddTime booster appears whenever the limits mention time; otherwise AddMoves
        // appears.
        Assert.Equal(limits.Contains("time") ? new[] { "Boosters/AddTime" } : new[] { "Boosters/AddMoves" }, Shown("Boosters/AddMoves", "Boosters/AddTime"));
        Assert.Equal(text, Label("Gui/" + label));
    }

    [Fact]
    public void TargetItemsCountDownWithTheCollectedAnimation()
    {
        var host = BoardTests.Level("N1 N2 N1|N3 N3 N2", "win=DestroyTargetItems\ntargets=Normal:1:2 Normal:2:5\nmoves=9");
        host.Wait(1);
        var items = GameHost.Find("Gui/DestroyTargets").transform;
        // The two targets are laid out symmetrically at -75 and 75.
        Assert.Equal(new[] { -75f, 75f }, Enumerable.Range(0, items.childCount).Select(i => items.GetChild(i).localPosition.x));
        Assert.Null(GameHost.Find("TargetItem(Clone)/Icon(Clone)"));
        host.Execute("touch 0 0");
        host.Wait(0.2f);
        // The first touch counts one target down from 2 to 1 and spawns a flying icon, without
        // marking the target done.
        Assert.Equal("1", Label("TargetItem(Clone)/Count"));
        Assert.NotNull(GameHost.Find("TargetItem(Clone)/Icon(Clone)"));
        Assert.Null(GameHost.Find("TargetItem(Clone)/Done"));
        host.Execute("touch 2 0");
        host.Wait(2);
        Assert.Equal("0", Label("TargetItem(Clone)/Count"));
        // The second touch brings the count to 0 and shows the Done marker.
        Assert.NotNull(GameHost.Find("TargetItem(Clone)/Done"));
    }

    [Fact]
    public void BoardFitsTheCameraWithTheSmallerScale()
    {
        BoardTests.Level("N1 N2|N2 N1");
        var board = The.gameLogic.Board;
        Assert.Equal(5.625f / 9f, board.localScale.x, 4);
        Screen.SetResolution(1280, 720, false);
        EngineLoop.Step(0.1f);
        // Changing the resolution to 1280 by 720 rescales the board to the new smaller fit.
        Assert.Equal(10f / 13.25f, board.localScale.x, 4);
    }

    [Fact]
    public void AnimateStarFliesTwoStarsPerBlockToTheTarget()
    {
        BoardTests.Level("N1 N2|N2 N1");
        var gui = GameGuiJelly.instance;
        var arrived = 0;
        GameGuiJelly.AnimateStar(2, The.gameLogic.cells[0, 0].candy, () => arrived++);
        // Two stars per block for a block count of 2 means four stars are activated.
        Assert.Equal(4, gui.rocketStars.Count(s => s.activeSelf));
        EngineLoop.Run(1);
        Assert.Equal(4, arrived);
        Assert.All(gui.rocketStars, s => Assert.False(s.activeSelf));
        // After 1 s, the callback has run once per star, every star is inactive and the first star
        // sits at the star target's position.
        Assert.True(Vector3.Distance(GuiBase.GetRelativeToRootPosition(gui.starTarget.transform), gui.rocketStars[0].transform.localPosition) < 0.01f);
    }
}
