// Stand-in for the Native Toolkit plugin's local notifications: keeps and prints what is scheduled and cleared.
using System.Collections.Generic;
using UnityEngine;

public static class NativeToolkit
{
    public static readonly Dictionary<int, (string title, string message, int delayInMinutes)> Scheduled = new Dictionary<int, (string, string, int)>();

    /// <summary>
    /// The sound, vibration and icon arguments are ignored here.
    /// </summary>
    public static void ScheduleLocalNotification(string title, string message, int id = 0, int delayInMinutes = 0, string sound = "default_sound", bool vibrate = false, string smallIcon = "ic_notification", string largeIcon = "ic_notification_large")
    {
        Scheduled[id] = (title, message, delayInMinutes);
        Debug.Log("NativeToolkit: notification " + id + " in " + delayInMinutes + " min: " + title + ": " + message);
    }

    public static void ClearAllLocalNotifications() { Scheduled.Clear(); Debug.Log("NativeToolkit: notifications cleared"); }
}
