using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuPlayLoadsTheFirstLevelsBoard()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(2);
            Assert.NotNull(GameHost.Find("MainMenu/Play"));
            host.Execute("click Play");
            host.Wait(2);
            Assert.Equal(1, The.level.Index);
            Assert.Equal(Campaign.FirstCampaign, The.level.Campaign);
            Assert.NotNull(GameHost.Find("Game/Board/0x0 Normal Yellow2 0") ?? GameHost.Find("Game/Board"));
            Assert.Contains("Moves", GameHost.Show());
        }
        finally { host.Stop(); }
    }
}
