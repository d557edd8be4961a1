using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's statistic events; no statistics server here, so they are logged and kept.
/// </summary>
public static class StatisticCollector
{
    public static readonly List<string> events = new List<string>();

    public static void Init()
    {
        Debug.Log("StatisticCollector: " + StatisticsSetup.statisticsKind + " level " + StatisticsSetup.levelOfStatistic);
    }

    public static void Error(LogType type, string name, string text, bool important)
    {
        if (!StatisticsSetup.statisticEnabled) {
            return;
        }
        events.Add(name);
        Debug.Log("Statistic " + type + (important ? " (important) " : " ") + name + ": " + text);
    }
}
