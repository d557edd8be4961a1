// Stand-in for GoogleUniversalAnalytics (Google Universal Analytics plugin): records the campaign fields it is given, sends nothing.
using System.Collections.Generic;

public static class GoogleUniversalAnalytics
{
    public static readonly Dictionary<string, string> campaign = new Dictionary<string, string>();
    public static void addCampaignSource(string value) => campaign["source"] = value;
    public static void addCampaignMedium(string value) => campaign["medium"] = value;
    public static void addCampaignKeyword(string value, bool flag) => campaign["keyword"] = value;
    public static void addCampaignContent(string value, bool flag) => campaign["content"] = value;
    public static void addCampaignName(string value) => campaign["name"] = value;
}
