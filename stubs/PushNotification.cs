// Stand-in for the push-notification plug-in: no server and no device; it keeps the handler that
// the game registers and calls it when the host delivers a notification.
using System.Collections.Generic;

public static class PushNotification
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived handler;

    /// <summary>
    /// Registers the game's handler; a later call replaces it.
    /// </summary>
    public static void Init(NotificationReceived received) { handler = received; }

    /// <summary>
    /// The host's part: a notification arrives while the game runs.
    /// </summary>
    public static void Deliver(string message)
    {
        if (handler != null) handler(message, new Dictionary<string, object>(), true);
    }
}
