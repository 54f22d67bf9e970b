using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh install: PlayerPrefs cleared, scene 0 loaded by the example host.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected static GameManager Game { get { return GameManager.instance; } }

    // Runs the typed commands and returns what the game printed meanwhile.
    protected static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Host.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void StartMission(int level, int ship)
    {
        if (level > 1)
            PlayerPrefs.SetInt("LevelNo", level);
        Run("click Career", "click Level" + level, "click Ship" + ship);
    }

    // Straight ahead through both Rep points, then throttle off to stop in the harbour.
    protected static string SailToHarbour()
    {
        return Run("slide Throttle 1", "wait 10", "slide Throttle 0", "wait 8");
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Status { get { return Game.imgGamestatus.sprite.name; } }

    protected static float Speed { get { return Game.PlayerBoat.GetComponent<Rigidbody>().velocity.magnitude; } }
}
