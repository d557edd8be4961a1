using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the game's statistic events; there is no statistics server here, so they are logged
/// and kept in <see cref="events"/>.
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
