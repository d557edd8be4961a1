using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    /// <summary>Loads a level from rows ("|" between rows) into the level scene; returns a host for touch lines.</summary>
    internal static GameHost Level(string rows, string head = "win=Scores\nscore=99999\nmoves=20")
    {
        TestGame.Reset();
        EngineLoop.RegisterScene(2, "Level", "Game"); EngineLoop.RegisterScene(3, "Map", "MainMenu");
        Integration.Init();
        The.progress = Progress.CreateDefaultSave();
        var level = new GameObject("L").AddComponent<LevelConfig>();
        UnityEngine.Object.DontDestroyOnLoad(level.gameObject);
        LevelConfig.Deserialize(head + "\ncolors=3\n" + rows.Replace('|', '\n'), level);
        level.Campaign = Campaign.FirstCampaign;
        level.Index = 1;
        The.nextLevel = level;
        Application.LoadLevel(2);
        EngineLoop.Step(0.1f);
        return new GameHost();
    }

    static string Label(string path) => GameHost.Find(path).GetComponent<UILabel>().text;

    [Fact]
    public void PlayingAPathScoresAndSpendsAMove()
    {
        var host = TestGame.PlayFirstLevel();
        try
        {
            var g = The.gameLogic;
            var cells = g.cells.Cast<Cell>().ToList();
            var pair = (from a in cells from b in cells
                        where a != b && Math.Abs(a.column - b.column) <= 1 && Math.Abs(a.row - b.row) <= 1 && a.candy.GetColor() == b.candy.GetColor()
                        select a.column + " " + a.row + " " + b.column + " " + b.row).First();
            host.Execute("touch " + pair);
            Assert.Equal("20", Label("TextAnimation(Clone)/Label"));
            host.Wait(2);
            Assert.Equal(40, (int)g.score);
            Assert.Equal(1, g.passedMoves);
            Assert.All(cells, c => Assert.NotNull(c.candy));
        }
        finally { host.Stop(); }
    }

    [Theory]
    [InlineData("0 0 1 0", 80)]
    [InlineData("0 1 1 1 1 2", 40)]
    [InlineData("0 0 2 1", 10)]
    [InlineData("1 2 2 2", 10)]
    [InlineData("0 1 1 2 0 1", 10)]
    public void PathJoinsMatchingFreeNeighboursAndDragBackUndoes(string touch, int score)
    {
        Level("N1 X1 N2|N1 N2 N1|N2 N1 N1#").Execute("touch " + touch);
        Assert.Equal(score, (int)The.gameLogic.score);
        Assert.Equal(1, The.gameLogic.passedMoves);
    }

    [Theory]
    [InlineData("N1 N1 N1 N3|N1 B B N3|N1 N1 N1 N3", "1 1", 100, "Bomb", 0)]
    [InlineData("N1 O N2|N1 B N3|N2 N3 N1", "1 1", 70, "Obstacle", 0)]
    [InlineData("N2 N1 N2|N1 A2 N1|N2 N3 N2", "1 1", 40, "Balloon", 0)]
    [InlineData("N1 N2 N3|N1 G S|N2 N3 N1", "1 1", 10, "StaticObstacle", 1)]
    [InlineData("N1 K N1|N2 N3 N2|N1 L L", "1 1", 10, "Lock", 0)]
    [InlineData("N1 K N1|N2 N3 L", "1 1", 10, "Lock", 0)]
    [InlineData("N1 N1 N2|N3# N2 N3|N2 N3 N1", "0 0 1 0", 40, "Normal#", 0)]
    [InlineData("N1 N1 N2|N3 E N3|N2 N3 N1", "0 0 1 0", 40, "EmptyCage", 0)]
    [InlineData("N1 N3 N2|N1 P2 N3|N2 N2 N1", "1 1 1 2", 1020, "Harvest", 1)]
    [InlineData("N1 H N2|N1 N3 N2|N1@ N3@ N2@", "1 1 1 2", 1040, "Harvest", 0)]
    [InlineData("N1j N1k N2|N1v N3 N2|N3 N2 N1c", "0 0 1 0 0 1", 390, "jelly", 1)]
    [InlineData("N1c N1 N2|N2 N3 N2|N3 N2 N1", "0 0 1 0", 50, "chocolate", 0)]
    public void SpecialPiecesAndLayersActAsTheirClassesSay(string rows, string touch, int score, string what, int left)
    {
        var host = Level(rows);
        host.Execute("touch " + touch);
        host.Wait(2);
        var g = The.gameLogic;
        Assert.Equal(score, (int)g.score);
        Assert.Equal(left, what == "jelly" ? g.totalNoOfJellies + g.totalNoOfMovingJellies : what == "chocolate" ? g.TotalNoOfChocolate
            : g.GetVisibleCandies().Count(c => c.GetKind() + (c.cage ? "#" : "") == what));
    }

    [Fact]
    public void PiecesFallAndTopCellsRefillScheduledItemsFirst()
    {
        var host = Level("N1 N2 N3|N2 N2 N1|N3 N2 N2");
        var g = The.gameLogic;
        CandyObject top = g.cells[0, 0].candy, mid = g.cells[0, 1].candy, side = g.cells[2, 2].candy;
        host.Execute("touch 1 0 1 1 1 2");
        host.Wait(2);
        Assert.Same(side, g.cells[2, 2].candy);
        g.ScheduleGenerator(0, new ItemCount { ItemKind = ItemKind.Bomb });
        host.Execute("touch 0 2");
        host.Wait(2);
        Assert.Same(top, g.cells[0, 1].candy);
        Assert.Same(mid, g.cells[0, 2].candy);
        Assert.StartsWith("0x1 ", top.name);
        Assert.Equal(ItemKind.Bomb, g.cells[0, 0].candy.GetKind());
        Assert.All(g.cells.Cast<Cell>(), c => Assert.NotNull(c.candy));
    }

    [Fact]
    public void ReachingTheGoalRecordsTheLevelAndOffersTheNext()
    {
        var host = Level("N1 N1|N2 N3", "win=Scores\nscore=40\nmoves=5");
        host.Execute("touch 0 0 1 0");
        host.Wait(2);
        Assert.True(The.gameLogic.ended);
        Assert.Equal(4040, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).MaxScores);
        Assert.Equal((3, "Level 2"), (Application.loadedLevel, Label("MissionPopup(Clone)/Title")));
    }

    [Fact]
    public void EachMoveLeftAddsItsBonusSoAWinWithNoPointsCompletesTheLevel()
    {
        var host = Level("N1 K N2|N2 N3 N1|N3 L N2", "win=DestroyTargetItems\ntargets=Lock:0:1\nmoves=5");
        host.Execute("touch 1 0");
        host.Wait(2);
        Assert.Equal(4 * ScoresSetup.SugarChashMove, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).MaxScores);
        Assert.True(ProgressLogic.IsLevelCompleted(The.level));
    }

    [Theory]
    [InlineData("moves=1", "touch 0 0 1 0")]
    [InlineData("time=1", "wait 1")]
    [InlineData("moves=5", "click Quit|click EndGame")]
    public void RunningOutOrQuittingLosesAndCountsAFailure(string limit, string lines)
    {
        var host = Level("N1 N1|N2 N3", "win=Scores\nscore=999\n" + limit);
        foreach (var line in lines.Split('|')) host.Execute(line);
        host.Wait(2);
        Assert.True(The.gameLogic.ended);
        Assert.Equal(1, ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 1).TimesFailed);
        Assert.Equal((3, "Level 1"), (Application.loadedLevel, Label("MissionPopup(Clone)/Title")));
    }

    [Theory]
    [InlineData("L", "Lock")]
    [InlineData("O", "Obstacle")]
    public void ATapOnAPieceThatCannotBurnSpendsNoMove(string piece, string kind)
    {
        Level("N1 N2|" + piece + " N3").Execute("touch 0 1");
        Assert.Equal(0, The.gameLogic.passedMoves);
        Assert.Contains(The.gameLogic.GetVisibleCandies(), c => c.GetKind().ToString() == kind);
    }

    [Fact]
    public void BurnedPiecesChargeTheRefillBooster()
    {
        var host = Level("N1 N1 N1 N1 N1|N1 N1 N1 N1 N1|N1 N1 N1 N1 N1");
        var before = GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell);
        host.Execute("touch 0 0 1 0 2 0 3 0 4 0 4 1 3 1 2 1 1 1 0 1 0 2 1 2 2 2 3 2");
        host.Wait(1.5f);
        Assert.Equal(28, The.gameLogic.stars);
        host.Execute("touch 4 2");
        host.Wait(1.5f);
        Assert.Equal(0, The.gameLogic.stars);
        Assert.Equal(before + 1, GlobalLogic.GetBoosterCount(ScoresSetup.RefillSpell));
    }
}
