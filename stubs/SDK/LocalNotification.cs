// Stand-in for the local notification plugin: it keeps the pending reminders by id instead of
// asking the device to show them.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

    public class Notification
    {
        public long delay;
        public string title, message;
    }

    public static readonly Dictionary<int, Notification> pending = new Dictionary<int, Notification>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        pending[id] = new Notification { delay = delay, title = title, message = message };
    }

    public static void CancelNotification(int id)
    {
        pending.Remove(id);
    }
}
