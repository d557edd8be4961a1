/*
 * Drives a running game host through the flow for levels fetched from the level server. Publish
 * starts the host, copies the fifth level of the first campaign, gives it an author and a
 * description, and publishes it. Each test then clicks through the unchecked-level prompt and
 * checks what the game loads and shows. Both tests share the static host field that Publish
 * assigns, so Publish must run before Run or any other host call, and each test stops the host in
 * a finally block.
 */
using UnityEngine;
using Xunit;

public class LevelServerTests
{
    /// <summary>
    /// Assigned by Publish and used by Run; being static, it holds the host started by the latest
    /// test.
    /// </summary>
    static GameHost host;

    static void Publish()
    {
        host = TestGame.Start();
        host.Wait(1);
        // Levels[4] is the fifth level; deserializing its serialized text into a new LevelConfig
        // component gives the object that receives the author and description below.
        var level = LevelConfig.Deserialize(CampaignConfig.GetCampaign(Campaign.FirstCampaign).Levels[4].Serialize(), new GameObject().AddComponent<LevelConfig>());
        level.author = "Ann";
        level.description = "by Ann";
        ServerLevels.Publish(level);
        host.Wait(0.5f);
    }

    static void Run(string line) { host.Execute(line); host.Wait(1); }

    [Fact]
    public void PublishedLevelComesBackAndIsPlayed()
    {
        Publish();
        try
        {
            Assert.Null(GameHost.Find("MainMenu/Editor"));
            host.Execute("click UncheckedLevel"); host.Wait(0.5f);
            Assert.Contains("not been checked", GameHost.Show());
            Run("click ConfirmPopup(Clone)/Yes");
            // The played level is the published one: the game kind is a server level, the author
            // is Ann, there are 21 chocolates, and the player's completed-level count is still 0.
            Assert.Equal((GameKind.RandomServerLevel, "Ann", 21, 0), (The.gameKind, The.level.author, The.gameLogic.TotalNoOfChocolate, ProgressLogic.GetTotalCompletedLevelsCount(The.progress)));
            var screen = GameHost.Show();
            foreach (var s in new[] { "gui: Ann", "gui: by Ann", "[Mark as checked]", "[Mark as banned]", "[Next checked level]", "[5]" })
                Assert.Contains(s, screen);
        }
        finally { host.Stop(); }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CheckRateAndBanByRole(bool admin)
    {
        Publish();
        try
        {
            // The role decides the outcome: an admin's check and ban leave the level Checked and
            // Banned with both vote counts at 0, while a non-admin only adds one vote to each; the
            // rating of 3 is stored either way.
            ServerLevels.admin = admin;
            Run("click UncheckedLevel");
            Run("click ConfirmPopup(Clone)/Yes");
            Run("press Mark as checked");
            Run("press 3");
            Assert.Equal("\nok", ServerLevels.error);
            Run("press Mark as banned");
            var level = host.Server.Levels[0];
            Assert.Equal((admin, admin, admin ? 0 : 1, admin ? 0 : 1, 3), (level.Checked, level.Banned, level.CheckVotes, level.BanVotes, level.Ratings[0]));
            // Only after an admin ban does the screen report no levels found, and confirming then
            // returns to campaign mode in scene 1; a non-admin stays on the same server level.
            Assert.Equal(admin, GameHost.Show().Contains("No levels found."));
            if (!admin) { Assert.Equal((GameKind.RandomServerLevel, level.Id), (The.gameKind, The.level.id)); return; }
            Run("click ConfirmPopup(Clone)/Yes");
            Assert.Equal((GameKind.Campaign, 1), (The.gameKind, Application.loadedLevel));
        }
        finally { host.Stop(); }
    }
}
