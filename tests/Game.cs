using System.Collections.Generic;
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

    protected Game()
    {
        host = new Host(output.Add);
        host.Start();
        Random.InitState(1);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Do(line);
        }
    }

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
    }
}
