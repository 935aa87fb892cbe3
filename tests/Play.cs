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
        typeof(NotificationManager).GetField("instanceKept", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        LocalNotification.pending.Clear();
        GoogleMobileAdsImplement.Instance.requests.Clear();
        Console.SetError(Log = new StringWriter());
        Program.Start();
    }

    /// <summary>
    /// Plays level n from the menu, up to its first frame.
    /// </summary>
    public static void Level(int n)
    {
        Start();
        PlayerPrefs.SetInt("LevelCompleted", n);
        Do("click \"UI Root\" LevelLoad " + n, "click \"UI Root\" OnLevelPlay", "run 0.05");
    }

    /// <summary>
    /// Runs while steering the player car in line with the car, as a player holding the stick would,
    /// for that long or until the car is shot down.
    /// </summary>
    public static void Steer(GameObject car, float seconds, bool untilDown = false)
    {
        for (int frame = (int)(seconds * 60); frame > 0 && !(untilDown && car.tag == "Untagged"); frame--)
        {
            Engine.SetAxis("Horizontal", Math.Clamp(Engine.Find("PlayerCar").transform.position.x - car.transform.position.x, -1, 1));
            Engine.Frame(1 / 60f);
        }
    }

    /// <summary>
    /// Holds Fire, steering in line with the car, until the car is shot down.
    /// </summary>
    public static void Kill(GameObject car)
    {
        Do("click \"UI Root\" OnPressedState");
        Steer(car, 15, true);
        Do("click \"UI Root\" OnReleaseState");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }

    public static bool Shows(string name) { return Engine.Find(name).activeInHierarchy; }
}
