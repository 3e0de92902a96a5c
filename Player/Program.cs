// The start: does the host's part of a built Unity game: registers the scenes, loads the first one, hands standard input to the engine's loop.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Main", "Scenes/Main");
        EngineHost.RegisterScene("Gameplay", "Scenes/Gameplay");
        EngineHost.RegisterScene("LevelEditor", "Scenes/LevelEditor");
        EngineHost.RegisterScene("NotificationsSample", "Scenes/NotificationsSample");
    }

    public static int Main(string[] args)
    {
        RegisterScenes();
        string scene = args.Length > 0 ? args[0] : "Main";
        try { EngineHost.Boot(scene); }
        catch (Exception e) when (e is InvalidOperationException || e is IOException)
        {
            Console.Error.WriteLine($"Cannot start scene '{scene}': {e.Message}");
            return 1;
        }
        EngineHost.Run(Console.In);
        return 0;
    }
}
