// Joins the game as Unity would: the scenes' builders, the settings that point the game at the
// server, and the first scene.
using System;
using System.IO;
using UnityHost;

public static class Game
{
    public const string FirstScene = "start";

    /// <summary>Source folder of the game's scripts and resources (Application.dataPath).</summary>
    public static string SrcFolder
    {
        get
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "src");
        }
    }

    /// <summary>Resets the engine and its scenes without loading one (tests load the scene they need).</summary>
    public static void Prepare(string dataFolder, string server, int width = 640, int height = 960)
    {
        Directory.CreateDirectory(dataFolder);
        Engine.Reset(dataFolder, SrcFolder);
        Engine.SetScreen(width, height);
        Scenes.Register(server);
    }

    public static void Start(string dataFolder, string server, int width, int height)
    {
        Prepare(dataFolder, server, width, height);
        Engine.LoadScene(FirstScene);
        Engine.Step();
    }
}
