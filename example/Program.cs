using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does what the engine's player does. It builds the scene, runs one frame, then reads
/// commands from standard input until quit or the end of input, and sends OnApplicationQuit.
/// </summary>
public static class Program
{
    public const string Help = "commands: click PATH | set PATH VALUE | key NAME | touch X | run N | show [PATH] | quit";

    public static void Main()
    {
        PlayerPrefs.FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "LaneRunner", "PlayerPrefs.json");
        Scene.Build();
        Player.Frame();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null && Command(line, Console.Out)) { }
        Player.Quit();
    }

    /// <summary>Carries out one typed command; false on quit.</summary>
    public static bool Command(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string argument = words.Length > 1 ? words[1] : null;
        // A command's number or key is read before anything runs; one that can't be read gets the command list.
        float number = 0;
        int frames = 1;
        KeyCode key = default;
        bool readable = words[0] switch
        {
            "set" => float.TryParse(words.ElementAtOrDefault(2), out number),
            "touch" => float.TryParse(argument, out number),
            "run" => argument == null || int.TryParse(argument, out frames),
            "key" => Enum.TryParse(argument, true, out key),
            _ => true,
        };
        switch (readable ? words[0] : "help")
        {
            case "quit":
                return false;
            case "click":
                Find<Button>(argument, output)?.onClick.Invoke();
                break;
            case "set":
                Find<Slider>(argument, output)?.value = number;
                break;
            case "key":
                Player.PressKey(key);
                break;
            case "touch":
                Player.Touch(number);
                break;
            case "run":
                for (int i = frames; i > 0; i--) Player.Frame();
                break;
            case "show":
                foreach (Transform root in argument == null ? Player.roots.Select(o => o.transform).ToArray() : new[] { Find<Transform>(argument, output) })
                    if (root != null) Show(root, 0, output);
                break;
            default:
                output.WriteLine(Help);
                break;
        }
        return true;
    }

    static T Find<T>(string path, TextWriter output) where T : Component
    {
        T found = path == null ? null : GameObject.Find(path)?.GetComponent<T>();
        if (found == null) output.WriteLine("no active " + typeof(T).Name + " at " + path);
        return found;
    }

    // The stand-in's screen: each active object with its world position, a Text's text and an Image's colour and sprite.
    static void Show(Transform transform, int depth, TextWriter output)
    {
        if (!transform.gameObject.activeInHierarchy) return;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        output.WriteLine(new string(' ', depth * 2) + transform.name + " " + transform.position
            + (text != null ? " \"" + text.text + "\"" : "") + (image != null && image.enabled ? " " + image.color + (image.sprite != null ? " " + image.sprite.name : "") : ""));
        foreach (Transform child in transform)
            Show(child, depth + 1, output);
    }
}
