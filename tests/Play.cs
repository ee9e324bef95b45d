using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new "process" and loads scene 0 as the example does, with its log captured.</summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected Play()
    {
        Console.SetOut(Log);
        Engine.Reset();
        Host.Boot();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Error:", Log.ToString());
    }

    protected static void Do(params string[] commands)
    {
        foreach (var c in commands) Host.Do(c);
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Shown(string name) => Find(name) != null && Host.Shown(Find(name));
    protected static T Game<T>() => Find("GameSystem").GetComponent<T>();
    protected static float Z => Find("Player_center").transform.position.z;
    protected static double Angle => 2 * Math.Asin(Find("Player_center").transform.rotation.z) * 180 / Math.PI;
    protected static float Speed => Find("Player_center").GetComponent<Rigidbody>().velocity.z;
    protected int Count(string line) => Log.ToString().Split('\n').Count(l => l.Trim() == line);

    protected static float Mixer(string name)
    {
        Game<SoundsManager>().mixer.GetFloat(name, out float v);
        return v;
    }

    /// <summary>Starts a run with every obstacle at angle 0 and the ad roll fixed; steers to 90 degrees and
    /// back into the obstacles after passing the first ones when asked, else flies straight into them.</summary>
    protected static void Crash(bool score, int adRoll = 3)
    {
        UnityEngine.Random.Source = (min, max) => max == 8 ? adRoll : min;
        Do("press Start");
        if (score) Do("tilt 0.5", "wait 0.28", "tilt 0", "wait 6.5", "tilt -0.5", "wait 0.28", "tilt 0");
        for (int i = 0; i < 3000 && Find("UI_ScoreBoard").activeSelf; i++) Engine.Frame();
    }
}
