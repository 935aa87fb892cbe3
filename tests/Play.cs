using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example started afresh for each test: the engine, the game's static state and the plug-ins'
/// records forgotten, the log kept in Log.
/// </summary>
static class Play
{
    public static StringWriter Log;

    public static void Start()
    {
        Engine.Reset();
        typeof(NotificationManager).GetField("Obj", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        LocalNotification.pending.Clear();
        GoogleMobileAdsImplement.Instance.requests.Clear();
        Console.SetError(Log = new StringWriter());
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

    public static bool Shows(string name) { return Engine.Find(name).activeInHierarchy; }
}
