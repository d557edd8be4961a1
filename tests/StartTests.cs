/*
 * Starts a fresh game and presses the menu's Play button, then checks that level 1 of the first
 * campaign loads with its board and gameplay UI.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuPlayLoadsTheFirstLevelsBoard()
    {
        var host = TestGame.Start();
        try
        {
            // Saves are not ready right after start. They become ready only after Play is pressed
            // and time passes.
            Assert.False(Saves.isReady);
            host.Execute("click Play");
            host.Wait(2);
            Assert.True(Saves.isReady);
            Assert.Equal(1, The.level.Index);
            Assert.Equal(Campaign.FirstCampaign, The.level.Campaign);
            Assert.Null(GameHost.Find("MainMenu"));
            var screen = GameHost.Show().Replace("\r", "");
            // The dump must contain an indented "0x0 Normal" line followed by a word and a number.
            Assert.Matches(@"\n    0x0 Normal \w+ \d+\n", screen);
            Assert.NotNull(GameHost.Find("Gui/Moves"));
            Assert.NotNull(GameHost.Find("Gui/Boosters/AddMoves"));
        }
        finally { host.Stop(); }
    }
}
