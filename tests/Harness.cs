// Runs the start program in the tests' process: each test starts it with no saved values and reads its
// screen (the commands' output) and its log. The engine's state is static, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Harness : IDisposable
{
    readonly StringWriter log = new StringWriter();

    protected Harness()
    {
        Console.SetError(log);
        PlayerPrefs.path = Path.GetTempFileName();
        Random.InitState(7);
        Commands.Boot();
        // The bridge outlives the scenes, so a level an earlier test sent is not left for this one's game.
        IOSInterfaces.instance.db = -1;
    }

    public void Dispose() => Assert.DoesNotContain("Exception", Log);

    protected string Log => log.ToString();

    /// <summary>Runs the commands and gives what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        var screen = new StringWriter();
        foreach (string line in lines)
        {
            Commands.Run(line, screen);
        }
        return screen.ToString();
    }

    /// <summary>Ends the program and starts it again on the same saved values.</summary>
    protected static void Restart()
    {
        Run("quit");
        PlayerPrefs.path = PlayerPrefs.path;
        Commands.Boot();
    }

    protected static GameObject Plane => GameController.instance.characterObj;

    /// <summary>Sends a walk's level until the plane goes at least that fast.</summary>
    protected static void Walk(float speed)
    {
        while (Plane.GetComponent<Rigidbody2D>().velocity.x < speed)
        {
            Run("native setDb 80");
        }
    }

    /// <summary>Jumps from the floor the plane walks on so as to land one unit into the next floor.</summary>
    protected static void CrossGap()
    {
        var floors = EngineLoop.objects.Where(o => o.tag == "Floor").Select(o => o.GetComponent<Collider2D>().bounds).ToList();
        float x = Plane.transform.position.x, speed = Plane.GetComponent<Rigidbody2D>().velocity.x + 0.5f;
        float ground = floors.Where(b => b.min.x < x).Max(b => b.max.x), next = floors.Where(b => b.min.x > ground).Min(b => b.min.x);
        while (Plane.transform.position.x < Math.Min(next + 1 - speed * 1.43f, ground + 0.5f))
        {
            Run("frames 1");
        }
        Run("native setDb 100", "frames 90");
    }

}
