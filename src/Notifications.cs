using System;
using System.Collections.Generic;

/// <summary>
/// Local notifications; the phone's notification centre is not here, so they are only listed.
/// </summary>
public static class Notifications
{
    public static readonly List<(DateTime when, string body, string title)> scheduled = new List<(DateTime, string, string)>();

    public static void ScheduleLocalNotification(DateTime when, string body, string title)
    {
        scheduled.Add((when, body, title));
    }

    public static void RemoveAllLocalNotifications()
    {
        scheduled.Clear();
    }
}
