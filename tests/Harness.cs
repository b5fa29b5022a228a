using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, each time as a new start of the program.</summary>
public static class Harness
{
    // The stand-in WWW and the in-process server stand-in wait on pool threads; with the test
    // runner's own threads busy, a pool that starts small holds them back for seconds.
    static Harness()
    {
        ThreadPool.SetMinThreads(32, 32);
    }

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "match3-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A new start of the program on the data folder: the game's statics as a fresh process has them, the engine reset.</summary>
    public static void Restart(string dataFolder, string server = "http://127.0.0.1:9")
    {
        foreach (Assembly asm in new[] { typeof(GameManager).Assembly, typeof(UIWidget).Assembly })
            foreach (Type t in asm.GetTypes())
            {
                if (t.ContainsGenericParameters)
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer != null)
                    t.TypeInitializer.Invoke(null, null);
            }
        Game.Prepare(dataFolder, server);
    }
}

/// <summary>A test through the real scenes: the engine's output kept, each launch a new start of the program on one data folder.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> output = new List<string>();
    protected string dir = Harness.NewDataFolder();

    protected SceneTest()
    {
        Engine.Output = output.Add;
    }

    public virtual void Dispose()
    {
        Engine.Output = Console.WriteLine;
        Engine.FixedDeltaTime = 0.05f;
        Billing.AnswerPaid = false;
    }

    /// <summary>A new start of the program on the data folder (prefs set first), from the first scene on to the map.</summary>
    protected void Launch(string server, Action prefs, bool paced)
    {
        Harness.Restart(dir, server);
        if (prefs != null)
            prefs();
        Engine.LoadScene("start");
        Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "main", 10, paced));
        Engine.Run(1, paced);
    }

    protected void NoErrors()
    {
        Assert.DoesNotContain(output, o => o.Contains("Exception") || o.StartsWith("Error"));
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands)
            Assert.Equal("ok", Commands.Execute(c));
    }

    protected static bool Active(string path)
    {
        return Engine.Find(path).activeInHierarchy;
    }

    protected static string Text(string path)
    {
        return Engine.Find(path).GetComponent<UILabel>().text;
    }
}
