// Stand-in for GoogleUniversalAnalytics (Google Universal Analytics plugin): records (and logs) the campaign fields it is given, sends nothing.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleUniversalAnalytics
{
    public static readonly Dictionary<string, string> campaign = new Dictionary<string, string>();
    static void Add(string key, string value) { campaign[key] = value; Debug.Log("Analytics campaign " + key + ": " + value); }
    public static void addCampaignSource(string value) => Add("source", value);
    public static void addCampaignMedium(string value) => Add("medium", value);
    public static void addCampaignKeyword(string value, bool flag) => Add("keyword", value);
    public static void addCampaignContent(string value, bool flag) => Add("content", value);
    public static void addCampaignName(string value) => Add("name", value);
}
