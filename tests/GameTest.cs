using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene on a fresh engine stand-in with PlayerPrefs in a temporary file, and
/// drives it with the host's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "lanerunner-" + Guid.NewGuid() + ".json");
    protected MainControls main;

    protected GameTest() { Start(); }

    public void Dispose() { File.Delete(prefs); }

    protected void Start()
    {
        Player.Reset();
        PlayerPrefs.FilePath = prefs;
        Scene.Build();
        Player.Frame();
        main = GameObject.Find("scripts").GetComponent<MainControls>();
    }

    protected void Restart()
    {
        Player.Quit();
        Start();
    }

    protected GamerControl gamer => main.gamerControl;
    protected Barrier Ahead => main.barrierControl.barriersList.Last().GetComponent<Barrier>();
    protected float RunnerX => gamer.gamer2.transform.position.x;
    protected float RunnerZ => gamer.gamer2.transform.position.z;

    protected string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
            Program.Command(command, output);
        return output.ToString();
    }

    protected static bool Active(string path) => GameObject.Find(path) != null;
    protected static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
    protected static string Colour(string path) => GameObject.Find(path).GetComponent<Image>().color.ToString();

    protected void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
            Player.Frame();
        Assert.True(done(), "did not happen in " + frames + " frames");
    }

    /// <summary>Arrow keys until the runner stands in the lane.</summary>
    protected void Steer(int lane)
    {
        float laneX = (main.maxPart == 2 ? 0 : -0.84f) + 1.6f * lane;
        for (int i = 0; i < 200 && gamer.currentGamerPlace != lane; i++)
            Do(gamer.currentGamerPlace < lane ? "key RightArrow" : "key LeftArrow", "run 1");
        RunUntil(() => Math.Abs(RunnerX - laneX) < 0.01f, 200);
        Do("run 1");
    }

    /// <summary>Runs through an opening of the runner's shape, or into one of the other shape.</summary>
    protected void Pass(bool match = true)
    {
        int lane = Array.FindIndex(Ahead.partTypes, type => (type == gamer.partType) == match);
        Steer(lane);
        int score = main.score;
        RunUntil(() => main.score != score || !gamer.isRun);
    }

    /// <summary>A run from the menu: holes through openings, then a crash and the continue offer left to run out.</summary>
    protected void PlayRun(int holes)
    {
        Do("click Canvas/PanelMain/butonPlay");
        for (int i = 0; i < holes; i++)
            Pass();
        Pass(false);
        RunUntil(() => Active("Canvas/PanelMain"));
    }
}
