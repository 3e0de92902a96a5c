using System;
using System.IO;
using UnityEngine;

/// <summary>Starts a scene the way Player/Program does and captures what the program prints.</summary>
static class TestBoot
{
    public static StringWriter Output;

    /// <summary>Fresh engine and (unless kept) fresh saved progress, then the scene's first frame.</summary>
    public static void Boot(string scene = "Main", bool keepPrefs = false)
    {
        if (!keepPrefs)
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N") + ".prefs"));
        Output = new StringWriter();
        Console.SetOut(Output);
        EngineHost.Reset();
        Program.RegisterScenes();
        EngineHost.Boot(scene);
    }

    /// <summary>Runs input commands as a player types them; returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        int start = Output.GetStringBuilder().Length;
        foreach (string command in commands)
            EngineHost.Execute(command);
        return Output.ToString().Substring(start);
    }
}
