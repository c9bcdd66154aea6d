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
        switch (words[0])
        {
            case "quit":
                return false;
            case "click":
                Find(argument, output)?.GetComponent<Button>().onClick.Invoke();
                break;
            case "set":
                Find(argument, output)?.GetComponent<Slider>().value = float.Parse(words[2]);
                break;
            case "key":
                Player.PressKey(Enum.Parse<KeyCode>(argument, true));
                break;
            case "touch":
                Player.Touch(float.Parse(argument));
                break;
            case "run":
                for (int i = int.Parse(argument ?? "1"); i > 0; i--) Player.Frame();
                break;
            case "show":
                foreach (GameObject root in argument == null ? Player.roots.ToArray() : new[] { Find(argument, output) })
                    if (root != null) Show(root.transform, 0, output);
                break;
            default:
                output.WriteLine(Help);
                break;
        }
        return true;
    }

    static GameObject Find(string path, TextWriter output)
    {
        GameObject found = path == null ? null : GameObject.Find(path);
        if (found == null) output.WriteLine("no active object at " + path);
        return found;
    }

    // The stand-in's screen: each active object with its world position, a Text's text and an Image's colour.
    static void Show(Transform transform, int depth, TextWriter output)
    {
        if (!transform.gameObject.activeInHierarchy) return;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        output.WriteLine(new string(' ', depth * 2) + transform.name + " " + transform.position
            + (text != null ? " \"" + text.text + "\"" : "") + (image != null && image.enabled ? " " + image.color : ""));
        foreach (Transform child in transform)
            Show(child, depth + 1, output);
    }
}
