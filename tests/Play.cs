using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game the way the example does: the splash, the main menu, then a level loaded in the
// menu's place. What the scripts print is kept in Output.
public abstract class Play : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(Output);
        Host.Reset();
        Scenes.Register();
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Until(Func<bool> done, int frames = 1000)
    {
        for (int frame = 0; frame < frames && !done(); frame++) Host.Frame();
        Assert.True(done());
    }

    protected static void Seconds(float seconds) => Host.Frames((int)MathF.Round(seconds / Host.FrameTime));

    protected static float Gap(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // The texts on the screen, one a line.
    protected static string Shown() => string.Join("\n", Host.Shown.Select(d => d.Text).Where(t => !string.IsNullOrEmpty(t)));

    protected static void ToMenu()
    {
        Host.Load(Scenes.Splash);
        Until(() => Host.Scene == Scenes.Menu);
        Host.Frames(2);
    }

    // Loads the scene of that index from the main menu; by default the horse at (-4, 0) in a field
    // with walls and nothing else.
    protected static Horsey_Script Level(int index, Action build = null)
    {
        if (Host.Scene != Scenes.Menu) ToMenu();
        Host.AddScene(index, "Level " + index, build ?? (() => { Scenes.Camera(); Scenes.Horsey(-4, 0); Scenes.Walls(); }));
        Application.LoadLevel("Level " + index);
        Host.Frames(2);
        return Find<Horsey_Script>("Horsey");
    }

    // A click, or a tap with touch, at the centre of a rectangle given in GUI space (y down).
    protected static void Click(float x, float y, float width, float height, bool touch = false)
    {
        float screenY = Screen.height - (y + height / 2);
        if (touch) Host.Touch(TouchPhase.Ended, x + width / 2, screenY);
        else Host.Click(x + width / 2, screenY);
        Host.Frame();
    }

    // The results screen once it has slid in.
    protected static void Results(Horsey_Script horsey)
    {
        Until(() => horsey.End);
        Seconds(2.5f);
    }

    protected static GameObject Prefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        return prefab;
    }
}
