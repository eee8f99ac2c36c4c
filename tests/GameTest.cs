using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with the engine stand-in reset, and plays frames as the engine does.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly List<string> LoadedLevels = new List<string>();

    protected GameTest()
    {
        Host.Reset();
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
        Host.SceneBuilder = LoadedLevels.Add;
    }

    public void Dispose()
    {
        Host.Reset();
    }

    protected static void Frames(int count, float deltaTime = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(deltaTime);
        }
    }

    // Plays frames until the game time has passed the given number of seconds.
    protected static void PlayUntil(float seconds)
    {
        while (Time.time < seconds)
        {
            Host.Frame(0.02f);
        }
    }

    protected static GameObject Make(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    protected static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
