using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with the engine stand-in reset, and plays frames as the engine does.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    protected readonly List<string> LoadedLevels = new List<string>();

    // The scripts' static fields as they were before any test ran, put back before each test.
    static readonly Dictionary<FieldInfo, object> StartingStatics = typeof(turnPlayer).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected GameTest()
    {
        foreach (var pair in StartingStatics)
        {
            pair.Key.SetValue(null, pair.Value);
        }
        Host.Reset();
        // The listener is added after Reset, which clears the log listeners, so Log holds only
        // this test's messages.
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
        // LoadedLevels gets each loaded level's name in load order, and no level builds any
        // objects.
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
        // The loop stops at the first frame that ends at or past the given time, so it may overrun
        // by up to one 0.02 s frame.
        while (Time.time < seconds)
        {
            Host.Frame(0.02f);
        }
    }

    protected static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(active);
        return g;
    }

    protected static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    // How far the object has turned to the right about y, in degrees.
    protected static float Heading(GameObject g)
    {
        Vector3 forward = g.transform.forward;
        // Forward (1, 0, 0) gives 90 and (0, 0, 1) gives 0; the result runs from -180 to 180.
        return (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
    }
}
