using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine and an empty save through the example's host, a seeded Random, and the host's
/// output kept. Dispose checks that no script threw.
/// </summary>
public abstract class Game : System.IDisposable
{
    protected readonly List<string> output = new List<string>();
    protected readonly Host host;
    readonly HashSet<(string, float)> entered = new HashSet<(string, float)>();

    protected Game()
    {
        Random.InitState(1);
        host = new Host(output.Add);
        host.Start();
    }

    protected static PlayerController Hero
    {
        get { return PlayerController.pc; }
    }

    protected static GameController Gc
    {
        get { return GameController.gc; }
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Do(line);
            Assert.DoesNotContain(output, printed => printed.StartsWith("error:"));
        }
    }

    protected List<string> Show()
    {
        output.Clear();
        Do("show");
        return new List<string>(output);
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>Opens the play scene with the tutorial seen, and waits until the run is on.</summary>
    protected void Run(string player = "player1")
    {
        PlayerPrefs.SetInt("tut", 1);
        PlayerPrefs.SetString("playername", player);
        Do("click MenuController.Play", "wait 5.2", "wait 0.2");
    }

    protected static int Count(string name)
    {
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    /// <summary>An item of that type from the pool, dropped as an item marker does.</summary>
    protected static GameObject Item(int type)
    {
        GameObject item = ObjectPoolerManager.Instance.itemPooler.GetPooledObject();
        item.transform.position = Hero.transform.position;
        item.GetComponent<Item>().SetForAutoSpawn(type);
        item.SetActive(true);
        return item;
    }

    /// <summary>Seeds Random so that its next Range(min, max) gives want.</summary>
    protected static void Seed(int want, int min, int max)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (Random.Range(min, max) == want)
            {
                Random.InitState(seed);
                return;
            }
        }
    }

    /// <summary>A lucky box from the item pool at the hero, picked up with the given roll of 0 to 9.</summary>
    protected void LuckyBox(int roll)
    {
        GameObject item = ObjectPoolerManager.Instance.itemPooler.GetPooledObject();
        item.transform.position = Hero.transform.position;
        Seed(3, 1, 5);
        item.SetActive(true);
        Seed(roll, 0, 10);
        Do("hit luckybox");
    }

    /// <summary>Runs on, entering each track piece as the hero reaches it, as the physics engine would report.</summary>
    protected void Travel(float seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            Do("wait 1");
            foreach (Component piece in Object.FindObjectsOfType<SetPosMap>().Concat<Component>(Object.FindObjectsOfType<CaveController>()).ToArray())
            {
                if (piece.transform.position.x <= Hero.transform.position.x && entered.Add((piece.name, piece.transform.position.x)))
                {
                    Do("hit " + piece.name);
                }
            }
        }
    }

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
    }
}
