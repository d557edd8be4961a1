using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    static int Count(string name) { return EngineLoop.Roots.Count(g => g.name == name); }

    [Fact]
    public void AReferrersUtmFieldsReachAnalyticsAndOneStartupSurvivesScenes()
    {
        var host = TestGame.Start();
        try
        {
            host.Wait(1);
            var startup = GameHost.Find("AnalyticsStartup");
            host.Execute("send AnalyticsStartup InstallReferrer");
            Assert.Empty(GoogleUniversalAnalytics.campaign);
            host.Execute("send AnalyticsStartup InstallReferrer utm_source%3Dgoogle%26utm_medium%3Dcpc%26utm_term%3Drun%2520shoes%26utm_content%3Dlogo%26utm_campaign%3Dspring");
            Assert.Equal("source=google medium=cpc keyword=run shoes content=logo name=spring",
                string.Join(" ", GoogleUniversalAnalytics.campaign.Select(p => p.Key + "=" + p.Value)));
            Assert.Equal(2, Count("Analytics(Clone)"));
            Application.LoadLevel(3);
            host.Wait(1);
            Assert.Equal(1, Count("AnalyticsStartup"));
            Assert.Same(startup, GameHost.Find("AnalyticsStartup"));
        }
        finally { host.Stop(); }
    }

    [Theory]
    [InlineData("a=1&b", "a=1")]
    [InlineData("http://x/y?a=1&b=2", "a=1 b=2")]
    [InlineData("a=1&a=2", "a=2")]
    [InlineData("k=x=y&v=b%20c", "k=x v=b c")]
    public void QueryParseRules(string url, string expected)
    {
        TestGame.Reset();
        Assert.Equal(expected, string.Join(" ", AnalyticsStartup.QueryParse(url).Select(p => p.Key + "=" + p.Value)));
    }
}
