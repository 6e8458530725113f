using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the engine's reset, in a data folder of its own, and can read what was logged.
public abstract class EngineTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected EngineTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected string Log => log.ToString();

    // An object built inactive, so that its fields are set before it wakes, as from a scene.
    protected static GameObject Inactive(string name, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.SetActive(false);
        return obj;
    }

    protected static T Make<T>(Action<T> setup = null, string tag = "Untagged") where T : Component, new()
    {
        GameObject obj = Inactive(typeof(T).Name, tag);
        T c = obj.AddComponent<T>();
        setup?.Invoke(c);
        obj.SetActive(true);
        return c;
    }

    protected static void Frames(int count, float seconds = 0.25f)
    {
        for (int i = 0; i < count; i++) Engine.Step(seconds);
    }

    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
}
