using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Starts a scene the way Player/Program does and captures what the program prints.</summary>
static class TestBoot
{
    public static StringWriter Output;

    /// <summary>Fresh engine and (unless kept) fresh saved progress, then the scene's first frame.</summary>
    public static void Boot(string scene = "Main", bool keepPrefs = false)
    {
        if (!keepPrefs)
            FreshPrefs();
        Output = new StringWriter();
        Console.SetOut(Output);
        EngineHost.Reset();
        FreshStatics();
        Program.RegisterScenes();
        EngineHost.Boot(scene);
    }

    static void FreshPrefs() => Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N") + ".prefs"));

    /// <summary>Boots Main on a fresh save holding these PlayerPrefs values (an int or a string each), as an earlier run left them.</summary>
    public static void BootWithSave(params (string key, object value)[] prefs)
    {
        FreshPrefs();
        EngineHost.Reset();
        foreach (var (key, value) in prefs)
            if (value is int number) PlayerPrefs.SetInt(key, number);
            else PlayerPrefs.SetString(key, (string)value);
        Boot("Main", keepPrefs: true);
    }

    /// <summary>An instance from the running program's context, as its modules get one.</summary>
    public static T Get<T>() => ((strange.extensions.context.impl.Context)strange.extensions.context.impl.Context.firstContext).injectionBinder.GetInstance<T>();

    /// <summary>The program's static fields as a new process has them, taken when the test assembly loads.</summary>
    static readonly List<(FieldInfo field, object value)> initialStatics = Snapshot();

    [ModuleInitializer]
    internal static void TakeSnapshot() => _ = initialStatics.Count;

    static List<(FieldInfo, object)> Snapshot()
    {
        var assemblies = new[] { typeof(GameplayModel), typeof(PrineRex.Api.TApi), typeof(strange.extensions.context.impl.ContextView), typeof(DG.Tweening.DOTween), typeof(UTNotifications.Manager) }.Select(t => t.Assembly);
        var types = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters).ToList();
        for (int i = 0, n = types.Count; i < n; i++)
            for (Type b = types[i].BaseType; b != null; b = b.BaseType)
                if (b.IsConstructedGenericType && !b.ContainsGenericParameters && !types.Contains(b)) types.Add(b);
        return types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral).Select(f => (f, Copy(f.GetValue(null)))).ToList();
    }

    static object Copy(object value) => value is IList list && !list.IsFixedSize ? Activator.CreateInstance(value.GetType(), list) : value;

    /// <summary>
    /// Static state of the program's assemblies as a new process has it (the engine clears its own
    /// in Reset): fields back to their first values, static lists that cannot be replaced emptied.
    /// </summary>
    static void FreshStatics()
    {
        foreach (var (field, value) in initialStatics)
        {
            if (!field.IsInitOnly) field.SetValue(null, Copy(value));
            else if (field.GetValue(null) is IList list && !list.IsFixedSize) list.Clear();
        }
    }

    /// <summary>Clicks each tile that shows its hint until none is left, as a player following the hints would.</summary>
    public static void TurnHintedTiles()
    {
        for (int clicks = 0; clicks < 100; clicks++)
        {
            var hinted = UnityEngine.Object.FindObjectsOfType<TileView>().FirstOrDefault(t => t.IsHintShown);
            if (hinted == null) break;
            Run("click Level/" + hinted.name, "wait 0.5");
        }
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
