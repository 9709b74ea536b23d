using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's MainScene, with any extra objects built into it, on the stand-in host.
/// </summary>
public static class Play
{
    public static GameMasterObject Run(Action extra = null)
    {
        Host.Scene("Test", () =>
        {
            Scenes.MainScene();
            extra?.Invoke();
        });
        Host.Run("Test");
        return GameMasterObject.Instance;
    }

    public static GameObject Hero(int hero = 1)
    {
        GameMasterObject.Instance.SelectHeroType(hero);
        Host.Frame();
        return GameMasterObject.playerUse;
    }

    // Spawns a hero and walks it into the first flag spawn's flag, which it then carries.
    public static GameObject HeroWithFlag(out CaptureObject flag)
    {
        GameObject player = Hero();
        flag = All<FlagSpawn>()[0].capObj;
        player.transform.position = new Vector3(10, 1, 9);
        Host.Frame();
        return player;
    }

    public static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    public static GameObject Named(string name) => All<Transform>().First(t => t.name == name).gameObject;

    // Runs frames and returns the largest x that t reached.
    public static float FarthestX(Transform t, int frames)
    {
        float farthest = float.MinValue;
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            farthest = Math.Max(farthest, t.position.x);
        }
        return farthest;
    }

    public static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
