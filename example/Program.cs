// The start of the example: it plays the engine's part (builds the scenes in code, runs the frames)
// and turns typed commands into touches. Options: --data DIR, --server URL, --screen WxH.
using System;
using System.IO;
using UnityHost;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "match3-example");
        string server = "http://127.0.0.1:9499";
        int width = 640, height = 960;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--screen")
            {
                string[] wh = args[i + 1].Split('x');
                width = int.Parse(wh[0]);
                height = int.Parse(wh[1]);
            }
            else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
        }
        Game.Start(data, server, width, height);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                Engine.QuitApp();
                break;
            }
            Console.WriteLine(Commands.Execute(line));
        }
        return 0;
    }
}
