// The host's part: registers the game's two scenes, loads "MainScene" and runs the player loop on
// commands read from standard input, one a line, until the input ends (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>
    /// Registers the scenes, loads the menu and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Engine.AddScene(0, "MainScene", MainScene.Setup);
        Engine.AddScene(1, "GamePlay", GamePlay.Setup);
        Engine.Load("MainScene");
        Engine.Frame(1 / 60f);
    }

    public static void Run(string line)
    {
        List<string> words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Click(Find(words[1]), words[2], words.Skip(3).ToList());
                break;
            case "axis":
                Engine.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "run":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                break;
            case "quit":
                Engine.Broadcast("OnApplicationQuit");
                break;
            case "push":
                PushNotification.Deliver(string.Join(" ", words.Skip(1)));
                break;
            case "show":
                Show(Find(words[1]));
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in Engine.Prefs)
                    Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject target = Engine.Find(name);
        if (target == null) throw new ArgumentException("no object " + name);
        return target;
    }

    /// <summary>
    /// A button press: the public method of that name on each of the object's components, with the
    /// words after it as its arguments.
    /// </summary>
    static void Click(GameObject target, string method, List<string> args)
    {
        var called = target.GetComponents<MonoBehaviour>()
            .Select(behaviour => new { behaviour, info = behaviour.GetType().GetMethod(method, args.Select(arg => int.TryParse(arg, out _) ? typeof(int) : typeof(string)).ToArray()) })
            .Where(found => found.info != null).ToList();
        if (called.Count == 0) Console.WriteLine("no " + method + " on " + target.name);
        foreach (var found in called)
        {
            try { found.info.Invoke(found.behaviour, args.Select(arg => int.TryParse(arg, out int number) ? (object)number : arg).ToArray()); }
            catch (TargetInvocationException e) { UnityEngine.Debug.Log(e.InnerException); }
        }
    }

    /// <summary>
    /// What a player sees of an object: whether it shows, where, its widgets' values, whether its
    /// sound plays and whether its collider is on.
    /// </summary>
    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + (target.activeInHierarchy ? " active" : " inactive") + " at " + target.transform.position);
        foreach (Component component in target.GetComponents<Component>())
        {
            string value = component switch
            {
                UILabel label => "label \"" + label.text + "\"",
                Text text => "text \"" + text.text + "\"",
                UISlider slider => "slider " + slider.value.ToString(CultureInfo.InvariantCulture),
                Slider slider => "slider " + slider.value.ToString(CultureInfo.InvariantCulture),
                UISprite sprite => "sprite " + sprite.spriteName,
                Button button => "button " + (button.interactable ? "interactable" : "not interactable"),
                Image image => "image " + image.color + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture),
                AudioSource sound => "sound " + (sound.isPlaying ? "playing" : "stopped"),
                BoxCollider box => "collider " + (box.enabled ? "on" : "off"),
                _ => null
            };
            if (value != null) Console.WriteLine("  " + value);
        }
    }
}
