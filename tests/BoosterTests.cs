/*
 * These tests drive the in-level booster bar. Load resets the game and gives each listed booster
 * one charge. It builds the level from text, loads scene 2 and runs the engine for half a second
 * so that GameLogic exists. Click, Touch and Popup press a booster button, tap a board cell and
 * find an open popup. Each test then checks charge counts, which popup opened and what the cast
 * did to the board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoosterTests
{
    /// <summary>
    /// The header is followed by four rows of four cells; the L in row 2, column 0 is the lock that
    /// the Key and Killer tests target.
    /// </summary>
    const string Board = "score=99999\nmoves=20\ncolors=4\nN1 N1 N2 N2\nN3 N3 N4 N4\nL N1 N2 N3\nN4 N4 N1 N1\n";

    static GameLogic Load(string text, params SpellKind[] owned)
    {
        TestGame.Reset();
        EngineLoop.RegisterScene(2, "Level", "Game");
        The.progress = Progress.CreateDefaultSave();
        // Each owned booster gets exactly one charge, so a single successful cast must bring its
        // count to 0.
        foreach (var s in owned) The.progress.boosters[s] = 1;
        var go = new GameObject("L");
        // DontDestroyOnLoad keeps the level config object alive through LoadLevel, which otherwise
        // destroys the current scene's objects.
        Object.DontDestroyOnLoad(go);
        The.nextLevel = LevelConfig.Deserialize(text, go.AddComponent<LevelConfig>());
        The.nextLevel.Campaign = Campaign.FirstCampaign;
        Application.LoadLevel(2);
        EngineLoop.Run(0.5f);
        return The.gameLogic;
    }

    /// <summary>
    /// The 0.1 s step after the click gives the button's handler a frame to open a popup or set a
    /// pending spell before anything is asserted.
    /// </summary>
    static void Click(SpellKind s) { BoosterButton.GetBoosterButton(s).SendMessage("OnClick"); EngineLoop.Step(0.1f); }
    static T Popup<T>() where T : Component { return GuiBase.GetPopupParent().GetComponentInChildren<T>(); }
    static CandyObject At(int x, int y) { return The.gameLogic.GetCell(x, y).candy; }
    /// <summary>
    /// A press followed by a release is the tap that resolves a pending targeted booster on that
    /// cell.
    /// </summary>
    static void Touch(int x, int y) { var go = At(x, y).gameObject; go.SendMessage("OnPress", true); go.SendMessage("OnPress", false); }

    [Fact]
    public void ButtonsShowCountsAndAClickCastsAnInstantBooster()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            The.progress.boosters[SpellKind.AddMoves] = 3;
            The.progress.boosters[SpellKind.TimeFreeze] = 2;
            host.Execute("click Play");
            host.Wait(2);
            var screen = GameHost.Show();
            // TimeFreeze has 2 charges but still renders disabled on this level. AddTime has no
            // button at all on a moves level.
            Assert.Contains("AddMoves\n        Icon [BoosterAddMoves]\n        Count \"3\"\n        Charged", screen.Replace("\r", ""));
            Assert.Contains("TimeFreeze\n        Disabled [BoosterDisabled]", screen.Replace("\r", ""));
            Assert.DoesNotContain("AddTime", screen);
            host.Execute("click Boosters/AddMoves");
            // One AddMoves cast turns the 20-move limit into 25 and drops the count from 3 to 2.
            Assert.Equal("25", GameHost.Find("Gui/Moves/Label").GetComponent<UILabel>().text);
            Assert.Equal("2", GameHost.Find("Boosters/AddMoves/Count").GetComponent<UILabel>().text);
        }
        finally { host.Stop(); }
    }

    [Fact]
    public void ABoosterThatCannotBeCastOnTheLevelIsNotSold()
    {
        // The booster is owned but cannot be cast here. The click must open neither the buy popup
        // nor the use popup, and the charge stays at 1.
        Load(Board, SpellKind.TimeFreeze);
        Assert.False(GlobalLogic.IsSpellAvailable(SpellKind.TimeFreeze));
        Click(SpellKind.TimeFreeze);
        Assert.Null(Popup<BuySpellPopup>());
        Assert.Null(Popup<SpellPopup>());
        Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.TimeFreeze));
    }

    [Fact]
    public void ClickWithABoosterOpensSpellPopupWhoseUseCasts()
    {
        Load(Board, SpellKind.Key);
        Click(SpellKind.Key);
        var popup = Popup<SpellPopup>();
        Assert.Equal("BoosterKey", popup.icon.spriteName);
        Assert.IsType<Lock>(At(0, 2));
        // Pressing Use and running 0.5 s casts Key. The popup closes, the lock at (0,2) stops
        // being a Lock and the charge is spent.
        popup.transform.FindChild("Use").gameObject.SendMessage("OnClick");
        EngineLoop.Run(0.5f);
        Assert.Null(Popup<SpellPopup>());
        Assert.False(At(0, 2) is Lock);
        Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Key));
    }

    [Fact]
    public void ClickWithoutABoosterBuysItForRubiesOrOpensTheShop()
    {
        var logic = Load(Board);
        Payments.CreatePaymentService(new GameObject("Store"));
        // The player has 20 rubies and AddMoves costs 15. Buying leaves 5, casts at once (20 moves
        // become 25) and leaves no stored charge.
        Wealth.playerWealth.AddLocally(WealthType.RUBIES, 20, TransactionType.Bonus, System.DateTime.UtcNow);
        Click(SpellKind.AddMoves);
        var popup = Popup<BuySpellPopup>();
        Assert.Equal("15 [ruby]", popup.price.text);
        popup.Buy();
        Assert.Equal(5, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(25, logic.MoveLimit);
        Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.AddMoves));
        EngineLoop.Step(0.1f);
        // The remaining 5 rubies cannot pay for Key, so Buy opens the shop instead and neither the
        // balance nor the Key count changes.
        Click(SpellKind.Key);
        Popup<BuySpellPopup>().Buy();
        Assert.NotNull(Popup<BuyScreenNew>());
        Assert.Equal(5, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Key));
    }

    [Fact]
    public void TimeLevelButtonsAndUnavailableSpell()
    {
        // Replacing moves with time=60 makes this a time level, so the AddMoves button is hidden
        // and AddTime shows as charged.
        var logic = Load(Board.Replace("moves=20", "time=60"), SpellKind.AddTime, SpellKind.TimeFreeze);
        The.spellSetup = new SpellSetup();
        // Removing Key from the first campaign's spells and refreshing the buttons makes the Key
        // button show its disabled icon instead of its normal one.
        The.spellSetup.AvailableSpells[Campaign.FirstCampaign].Remove(SpellKind.Key);
        BoosterButton.UpdateAllButtons();
        Assert.False(BoosterButton.GetBoosterButton(SpellKind.AddMoves).gameObject.activeSelf);
        var time = BoosterButton.GetBoosterButton(SpellKind.AddTime);
        Assert.Equal("BoosterAddTime", time.icon.spriteName);
        Assert.False(time.countLabel.gameObject.activeSelf);
        Assert.True(time.chargedObject.activeSelf);
        var key = BoosterButton.GetBoosterButton(SpellKind.Key);
        Assert.True(key.disabledIcon.activeSelf);
        Assert.False(key.icon.gameObject.activeSelf);
        Click(SpellKind.AddTime);
        // AddTime raises the 60-second limit to 90.
        Assert.Equal(90, logic.TimeLimit);
        logic.CastBooster(SpellKind.TimeFreeze);
        float passed = logic.passedTime;
        EngineLoop.Run(5);
        // During TimeFreeze, passedTime must not move for 5 s. Within the next 10 s it must
        // advance by more than 4.
        Assert.Equal(passed, logic.passedTime);
        EngineLoop.Run(10);
        Assert.True(logic.passedTime > passed + 4);
    }

    [Fact]
    public void KillerWaitsForAKillablePieceAndAnotherClickCancelsAPendingCast()
    {
        var logic = Load(Board, SpellKind.Killer, SpellKind.Rocket);
        Click(SpellKind.Rocket);
        // A second booster click replaces the pending Rocket with Killer, and only Killer's
        // active-state object shows.
        Click(SpellKind.Killer);
        Assert.Equal(SpellKind.Killer, logic.pendingSpell);
        Assert.False(BoosterButton.GetBoosterButton(SpellKind.Rocket).activeState.activeSelf);
        Assert.True(BoosterButton.GetBoosterButton(SpellKind.Killer).activeState.activeSelf);
        var piece = At(1, 1);
        Touch(0, 2);
        // Tapping the lock does not resolve Killer, so the charge stays at 1.
        Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.Killer));
        Touch(1, 1);
        // Tapping a normal piece kills only that piece, clears the pending spell and spends
        // Killer, while the cancelled Rocket keeps its charge.
        Assert.True(piece.killed && !At(0, 2).killed);
        Assert.Equal(SpellKind.None, logic.pendingSpell);
        Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Killer));
        Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.Rocket));
    }

    /// <summary>
    /// Rocket on (0,1) kills the 4 pieces of row 1. CrossRocket also takes column 0, for 6 in
    /// total.
    /// </summary>
    [Theory]
    [InlineData(SpellKind.Rocket, 4)]
    [InlineData(SpellKind.CrossRocket, 6)]
    public void RocketsKillTheTouchedRowAndCrossColumn(SpellKind spell, int killed)
    {
        var logic = Load(Board, spell);
        var pieces = logic.GetVisibleCandies();
        Click(spell);
        Touch(0, 1);
        Assert.Equal(killed, pieces.Count(c => c.killed));
        // A killed piece may no longer have a Cell, so null is accepted along with row 1 and
        // column 0.
        Assert.True(pieces.Where(c => c.killed).All(c => c.Cell == null || c.Cell.row == 1 || c.Cell.column == 0));
        Assert.Equal(0, GlobalLogic.GetBoosterCount(spell));
    }

    [Fact]
    public void AirBalloonBurnsOneColourAndMeshMasterMovesThePieces()
    {
        var logic = Load(Board, SpellKind.AirBalloon, SpellKind.MeshMaster);
        var pieces = logic.GetVisibleCandies();
        var cells = pieces.ConvertAll(c => c.Cell);
        logic.CastBooster(SpellKind.MeshMaster);
        // MeshMaster must move at least one piece to a different cell, while the lock keeps its
        // original cell.
        Assert.Contains(pieces, c => c.Cell != cells[pieces.IndexOf(c)]);
        Assert.Equal(cells[pieces.FindIndex(c => c is Lock)], pieces.Find(c => c is Lock).Cell);
        EngineLoop.Run(1);
        logic.CastBooster(SpellKind.AirBalloon);
        var colour = pieces.Find(c => c.killed).GetColor();
        // AirBalloon kills exactly the pieces that share one colour. The colour is taken from
        // whichever piece died.
        Assert.All(pieces, c => Assert.Equal(c.GetColor() == colour, c.killed));
        Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.AirBalloon) + GlobalLogic.GetBoosterCount(SpellKind.MeshMaster));
    }
}
