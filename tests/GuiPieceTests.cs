/*
 * These tests check individual GUI pieces in isolation. They cover countdown labels, floating
 * score text, the accumulating number, the mission minimap, board child order, popup sounds and
 * blur, sound effects, the menu store icon, board corners and text deformation. Level loads a
 * level through scene 2 and runs it for half a second. PausedCountDown builds the countdown of a
 * popup with timeScale at 0, so anything that still moves is driven by unscaled time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GuiPieceTests
{
    /// <summary>
    /// The level has two rows; the dot is a cell with no board square.
    /// </summary>
    const string Small = "score=10\nmoves=5\ncolors=4\nN N\nN .\n";

    static GameLogic Level(string text)
    {
        TestGame.Reset();
        EngineLoop.RegisterScene(2, "Level", "Game");
        The.progress = Progress.CreateDefaultSave();
        The.nextLevel = NewLevel(text);
        Object.DontDestroyOnLoad(The.nextLevel.gameObject);
        Application.LoadLevel(2);
        EngineLoop.Run(0.5f);
        return The.gameLogic;
    }

    static LevelConfig NewLevel(string text)
    {
        var level = LevelConfig.Deserialize(text, new GameObject("L").AddComponent<LevelConfig>());
        level.Campaign = Campaign.FirstCampaign;
        return level;
    }

    static GameObject Make(string prefab) { return Object.Instantiate(Resources.Load<GameObject>(prefab)); }

    static CountDown PausedCountDown(out UIButton button)
    {
        TestGame.Reset();
        var popup = Make("WaitingRubyPopup");
        button = popup.GetComponent<WaitingRubyPopup>().BackToShop;
        // With timeScale at 0, scaled time stands still, so the label can only progress on real
        // time.
        Time.timeScale = 0;
        return popup.GetComponentInChildren<CountDown>();
    }

    [Fact]
    public void CountDownInvisibleTimerShowsTheErrorButtonThenActs()
    {
        var countDown = PausedCountDown(out var button);
        int acted = 0;
        countDown.action = () => acted++;
        countDown.SetTimer(0, 1, false, button);
        EngineLoop.Step(0.5f);
        // Half a second in, the action has not run yet, but the error button is shown and the
        // label reads 0:00.
        Assert.Equal((0, true, "0:00"), (acted, button.gameObject.activeSelf, countDown.GetComponent<UILabel>().text));
        EngineLoop.Step(0.6f);
        EngineLoop.Step(0.1f);
        // After the further 0.6 s plus one more step, the action has fired exactly once.
        Assert.Equal(1, acted);
        countDown.action = () => acted++;
        EngineLoop.Step(0.1f);
        EngineLoop.Step(0.1f);
        // Assigning an action again re-arms the timer: it fires again within the next two steps.
        Assert.Equal(2, acted);
        countDown.SetTimer(5, 0, false, button);
        // Restarting with a 5-second timer hides the button again.
        Assert.False(button.gameObject.activeSelf);
    }

    /// <summary>
    /// Each row gives the start value, the seconds-hidden flag, the expected text after 0.5 s and
    /// the expected action count. For example, 3725.5 s minus 0.5 s is 3725 s, shown as 1:02:05 or
    /// as 1:02 with seconds hidden, and 65.5 s becomes 1:05. A 0.2 s timer reaches zero within the
    /// first step and acts once, then not again on the next step.
    /// </summary>
    [Theory]
    [InlineData(3725.5f, false, "1:02:05", 0)]
    [InlineData(3725.5f, true, "1:02", 0)]
    [InlineData(65.5f, false, "1:05", 0)]
    [InlineData(0.2f, false, "0:00", 1)]
    public void CountDownFormatsRealTimeAndActsAtZero(float timer, bool hideSeconds, string text, int actions)
    {
        var countDown = PausedCountDown(out var button);
        int acted = 0;
        countDown.action = () => acted++;
        countDown.SetTimer(timer, 0, hideSeconds, button);
        EngineLoop.Step(0.5f);
        Assert.Equal((text, actions), (countDown.GetComponent<UILabel>().text, acted));
        EngineLoop.Step(0.1f);
        Assert.Equal(actions, acted);
    }

    [Fact]
    public void PassedTimeCountDownShowsTheLevelsTimeLeft()
    {
        var logic = Level("score=10\ntime=3725\ncolors=4\nN N\n");
        var label = GameHost.Find("Gui/Time/Label").GetComponent<UILabel>();
        // The load has already run for 0.5 s, so 3725 s minus a fraction shows 1:02:04.
        Assert.Equal("1:02:04", label.text);
        logic.passedTime = 3725 - 65.5f;
        EngineLoop.Step(0.01f);
        // Setting passedTime so that 65.5 s remain shows 1:05. Going past the 3725 limit clamps
        // the label to 0:00.
        Assert.Equal("1:05", label.text);
        logic.passedTime = 4000;
        EngineLoop.Step(0.01f);
        Assert.Equal("0:00", label.text);
    }

    [Fact]
    public void ScoreTextRisesFadesAndFinishesOnce()
    {
        var logic = Level(Small);
        logic.AddScoreNoMult(50, logic.GetCell(0, 0).candy.gameObject, ColorKind.Red1);
        var text = GameGuiJelly.instance.GetComponentInChildren<TextAnimation>();
        int finished = 0;
        var destroy = text.onFinished;
        // The original onFinished is kept and called inside the wrapper, so the object is still
        // destroyed while the test counts the calls.
        text.onFinished = () => { finished++; destroy(); };
        var label = text.textNgui;
        Assert.Equal(("50", text.colors[2]), (label.text, label.gradientBottom));
        EngineLoop.Step(0.05f);
        float y = label.transform.localPosition.y;
        EngineLoop.Run(0.5f);
        // Over 0.5 s the text rises by more than 20 units and keeps full alpha. By 0.8 s it is
        // partly faded.
        Assert.True(label.transform.localPosition.y > y + 20);
        Assert.Equal(1f, label.alpha);
        EngineLoop.Run(0.3f);
        Assert.InRange(label.alpha, 0.05f, 0.95f);
        EngineLoop.Run(0.5f);
        Assert.Equal(1, finished);
        // After finishing once, the object is destroyed and compares as false under Unity's object
        // equality.
        Assert.False(text);
    }

    [Fact]
    public void AccumulatedNumberAddsUpGrowsByLogAndRestartsItsLife()
    {
        TestGame.Reset();
        var number = Make("TextAnimation").GetComponent<AccumulatedNumber>();
        EngineLoop.Step(0.1f);
        var label = number.GetComponent<TextAnimation>().textNgui;
        int size = label.fontSize;
        number.Add(0);
        // Adding zero must leave the font size unchanged.
        Assert.Equal(size, label.fontSize);
        // Select is lazy, so the three Adds run only while string.Join enumerates it. Each entry
        // is the font size concatenated with the label text after adding 5, 5 and then 10.
        var sizes = new[] { 5f, 5, 10 }.Select(n => { number.Add(n); return label.fontSize + label.text; });
        Assert.Equal("20-5 25-10 30-20", string.Join(" ", sizes));
        EngineLoop.Run(0.8f);
        // A late Add at 0.8 s restarts the number's life: it is still alive 0.5 s later and
        // expires within another 0.6 s.
        number.Add(1);
        EngineLoop.Run(0.5f);
        Assert.False(number.IsExpired());
        EngineLoop.Run(0.6f);
        Assert.True(number.IsExpired());
    }

    [Fact]
    public void MissionPopupMinimapDrawsTheUsableCellsOnceCentred()
    {
        TestGame.Reset();
        // The popup draws the minimap for this first level's five usable cells.
        MissionPopup.ShowPopup(NewLevel("score=1\nmoves=5\ncolors=4\nN Nj .\nB2c# N1 Nk\n"), null);
        var map = GuiBase.GetPopupParent().GetComponentInChildren<Minimap>();
        // A second SetLevelConfig must not redraw, so the sprites still describe the first level.
        map.SetLevelConfig(NewLevel(Small));
        EngineLoop.Step(0.1f);
        var cells = map.GetComponentsInChildren<CellConfigSprite>();
        Assert.Equal("Block Chocolate:BombRed1# Jelly Block:NormalGreen0 Jelly2", string.Join(" ", cells.Select(s =>
            s.block.spriteName + (s.item.gameObject.activeSelf ? ":" + s.item.spriteName : "") + (s.cage.gameObject.activeSelf ? "#" : ""))));
        Assert.Equal((78f, -91f), (map.transform.localPosition.x, map.transform.localPosition.y));
        // The second cell sprite is placed one row down at x 0 and scaled to 0.33.
        Assert.Equal((0f, -26f, 0.33f), (cells[1].transform.localPosition.x, cells[1].transform.localPosition.y, cells[1].transform.localScale.x));
    }

    [Fact]
    public void BoardChildrenStayInOrdinalNameOrder()
    {
        var logic = Level(Small);
        new GameObject("b").transform.parent = logic.Board;
        new GameObject("C").transform.parent = logic.Board;
        EngineLoop.Step(0.1f);
        var names = logic.Board.Cast<Transform>().Select(t => t.name).ToList();
        Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), names);
        // Ordinal ordering puts the uppercase C before the lowercase b, which culture-aware
        // ordering would not.
        Assert.True(names.IndexOf("C") < names.IndexOf("b"));
    }

    [Fact]
    public void GuiSettingsPlaysPopupSoundsSpawnsStarsAndBlursTheCamera()
    {
        Level(Small);
        var settings = GuiSettings.GetInstance();
        MissionPopup.ShowPopup(The.level, null);
        GuiBase.GetPopupParent().GetComponentInChildren<MissionPopup>().Close();
        var icon = GameHost.Find("Gui/Stars");
        GuiSettings.SpawnStarParticles(icon);
        // One popup open and close plus one star spawn each play their sound once. The star spawn
        // emits 30 particles.
        Assert.Equal((1, 1, 1), (settings.openPopupSound.plays, settings.closePopupSound.plays, settings.starReceivedSound.plays));
        Assert.Equal(30, icon.GetComponentInChildren<ParticleSystem>(true).emitted);
        var blur = (Blur)GuiSettings.AddPostEffect(null);
        Assert.Same(blur, Camera.main.GetComponent<Blur>());
        EngineLoop.Run(0.1f);
        // AddPostEffect attaches the Blur to the main camera. Its size ramps to a value between
        // 0.5 and 3.5 after 0.1 s and reaches 4 by 0.3 s.
        Assert.InRange(blur.blurSize, 0.5f, 3.5f);
        EngineLoop.Run(0.2f);
        Assert.Equal(4f, blur.blurSize);
        GuiSettings.RemovePostEffect(blur);
        EngineLoop.Run(0.4f);
        // RemovePostEffect destroys the blur within 0.4 s and leaves no BlurRemover object behind.
        Assert.False(blur);
        Assert.Null(GameObject.Find("BlurRemover"));
    }

    [Fact]
    public void SoundFxManagerPlaysLineBurnStepsDropsAndChains()
    {
        Level(Small);
        var fx = SoundFxManager.instance;
        // Loading the level already plays fall sounds, so drops are counted against this baseline.
        int drops = fx.objectFall.Sum(c => c.plays);
        fx.PlayLineBurn(2);
        fx.PlayLineBurn(fx.lineBurn.Count);
        fx.PlayCandyDropSound();
        fx.KillChain();
        // Index 2 plays its line-burn clip, while an index equal to the list's count plays
        // nothing.
        Assert.Equal("0 0 1 0 0 0 0 0", string.Join(" ", fx.lineBurn.Select(c => c.plays)));
        // StartGame played once during the load. One drop sound and one kill-chain sound are
        // added.
        Assert.Equal((1, drops + 1, 1), (fx.StartGame.plays, fx.objectFall.Sum(c => c.plays), fx.KillChainSounds.Sum(c => c.plays)));
    }

    [Fact]
    public void GooglePlayIconOnTheMenuStartsHiddenAndAClickOpensItsUrl()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(0.5f);
            // The store icon starts inactive, so a path lookup does not find it until it is
            // activated by hand.
            Assert.Null(GameHost.Find("MainMenu/GooglePlay"));
            var icon = GameObject.Find("MainMenu").transform.FindChild("GooglePlay").gameObject;
            icon.SetActive(true);
            host.Execute("click MainMenu/GooglePlay");
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.puzzle", Application.openedURLs.Last());
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void BoardCornersFollowTheCellsAroundEachPoint()
    {
        var logic = Level(Small);
        var corners = logic.Board.Cast<Transform>().Where(t => t.name.StartsWith("Corner"))
            .ToDictionary(t => t.localPosition.x + "," + t.localPosition.y, t => t.name + (t.gameObject.activeSelf ? "" : " hidden"));
        // Two rows of two cells have 3 by 3 corner points, so 9 corners are placed.
        Assert.Equal(9, corners.Count);
        // The centre point uses corner 13. The point at (1,-1), next to the dot cell, gets corner
        // 0 and is hidden.
        Assert.Equal(("Corner2(Clone)", "Corner13(Clone)", "Corner0(Clone) hidden"), (corners["-1,1"], corners["0,0"], corners["1,-1"]));
    }

    static string Fill(Corners corners)
    {
        var placed = new List<string>();
        // Fill asks for a 1 by 1 area in which only cell (0,0) exists. It records each placed
        // corner as x,y:name.
        corners.FillCorners(1, 1, (x, y) => x == 0 && y == 0, (x, y, g) => placed.Add(x + "," + y + ":" + g.name));
        return string.Join(" ", placed);
    }

    [Fact]
    public void CornerIndexBitsPickAlternatingVariantsAndSkipMissingEntries()
    {
        TestGame.Reset();
        var corners = new Corners { fillKind = CornerFillKind.Anternation, corners = Enumerable.Range(0, 16)
            .Select(k => new Corner { variants = new[] { new GameObject(k + "a"), new GameObject(k + "b") } }).ToArray() };
        // Each of the 16 corner entries has variants a and b. Alternation picks them by position:
        // 2a at (0,0), 1b at (0,1), 4b at (1,0) and 8a at (1,1).
        Assert.Equal("0,0:2a 0,1:1b 1,0:4b 1,1:8a", Fill(corners));
        corners.corners = corners.corners.Take(3).ToArray();
        corners.corners[2].variants = new GameObject[0];
        // With only 3 entries and entry 2 emptied, indices past the array and entries without
        // variants are skipped, so only corner 1 is placed.
        Assert.Equal("0,1:1b", Fill(corners));
    }

    /// <summary>
    /// Each row gives the style and value, then the expected x and y of vertex 1, which starts at x
    /// 0.5 in the span from 0 to 2.
    /// </summary>
    [Theory]
    [InlineData(UILabel.DeformationStyle.None, 1, 0.5, 0)]
    [InlineData(UILabel.DeformationStyle.Sin, 1, 0.5, 0.7071)]
    [InlineData(UILabel.DeformationStyle.Wave, 1, 0.5, 0.5)]
    [InlineData(UILabel.DeformationStyle.Vertical, 1, 0.5, -0.25)]
    [InlineData(UILabel.DeformationStyle.Squeez, 1, 0.5, 0.84147)]
    [InlineData(UILabel.DeformationStyle.RadialPlain, 1, -0.2071, 0.7071)]
    [InlineData(UILabel.DeformationStyle.Radial, 90, 0.4371, -0.0732)]
    [InlineData(UILabel.DeformationStyle.Radial, 0, 0.5, 0)]
    [InlineData(UILabel.DeformationStyle.RandomRotate, 90, 0.575, -0.225)]
    public void TextDeformationStylesMoveAGlyphsVertex(UILabel.DeformationStyle style, float value, double x, double y)
    {
        var verts = new BetterList<Vector3>();
        foreach (var vx in new[] { 0f, 0.5f, 1f, 2f }) verts.Add(new Vector3(vx, 0, 0));
        GuiSettings.ApplyTextDeformation(verts, 0, 2, style, value, "Z");
        Assert.Equal(x, verts[1].x, 3);
        Assert.Equal(y, verts[1].y, 3);
        var centred = new BetterList<Vector3>();
        foreach (var vx in new[] { -1f, -0.5f, 0f, 1f }) centred.Add(new Vector3(vx, 0, 0));
        // The same glyph shifted by -1 in the span from -1 to 1 must get the same y and an x that
        // is 1 lower. The deformation therefore depends only on the position relative to the
        // span's start.
        GuiSettings.ApplyTextDeformation(centred, -1, 1, style, value, "Z");
        Assert.Equal(x - 1, centred[1].x, 3);
        Assert.Equal(y, centred[1].y, 3);
    }
}
