using System;
using System.IO;
using System.Reflection;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, each time as a new start of the program.</summary>
public static class Harness
{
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

    /// <summary>Restarts on a new data folder and loads a scene.</summary>
    public static string Load(string scene)
    {
        string dir = NewDataFolder();
        Restart(dir);
        Engine.LoadScene(scene);
        Engine.Step();
        return dir;
    }
}
