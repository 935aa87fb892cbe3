// Stand-in for the local-notification plug-in: nothing reaches a device; it keeps the delay of each
// pending notification by id.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    public static readonly Dictionary<int, long> pending = new Dictionary<int, long>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        pending[id] = delay;
        Debug.Log("Notification " + id + " in " + delay + " s: " + title + " " + message);
    }

    public static void CancelNotification(int id)
    {
        pending.Remove(id);
        Debug.Log("Notification " + id + " cancelled");
    }
}
