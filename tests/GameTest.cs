using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh engine and saved state, in English, with the example's scene built and
/// its first frame run, and reads the lines that the devices print.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter Out = new StringWriter();
    protected static GameManager GM => GameManager.instance;
    protected static GameObject Enemy => GM.Spawners[0].Objects[0];

    protected GameTest()
    {
        Console.SetOut(Out);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Input.Release();
        UnityEngine.Random.InitState(1);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Launch();
    }

    public void Dispose()
    {
        PlayerPrefs.DeleteAll();
    }

    // A new start of the game: saved state stays
    protected static void Launch()
    {
        Engine.Clear();
        Scene.Build();
        Engine.Frame();
    }

    // A button's On Click, then a frame
    protected static void Click(string Object, string Method, params string[] Args)
    {
        Program.Click(GameObject.Find(Object), Method, Args);
        Engine.Frame();
    }

    protected static void StartPlaying()
    {
        Click("GameManager", "SelectShip");
        Click("GameManager", "Play");
    }

    // The enemy's drops: crystal, fire-rate upgrade, special bullet power-up
    protected static GameObject Drop(int i) => Enemy.GetComponent<LifeSystem>().Drops[i];

    // A copy of a prefab placed so far from the player ship
    protected static GameObject Put(GameObject Prefab, float x = 0, float y = 0)
    {
        return UnityEngine.Object.Instantiate(Prefab, GM.Player.transform.position + new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static int Count(string Name) => Engine.Objects.Count(o => o.name == Name);
    protected static string Words(string Name) => GameObject.Find(Name).GetComponent<Text>().text;
    // Printed lines that begin so
    protected int Lines(string Start) => Out.ToString().Split('\n').Count(l => l.StartsWith(Start));
}
