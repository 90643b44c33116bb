using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LuaFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program once for all tests, as the example does: the data path is src/, the scene
/// object "GameManager" gets Main, and frames run.
/// </summary>
static class TestProgram
{
    public static readonly string Src = FindSrc();
    public static readonly string Persistent = Path.Combine(Path.GetTempPath(), "lf-tests-" + Guid.NewGuid().ToString("N"));
    public static readonly List<string> StartLog = new List<string>();
    static bool started;

    public static LuaManager Start()
    {
        if (!started)
        {
            started = true;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Persistent, true);
            Application.dataPath = Src;
            Application.persistentDataPath = Persistent;
            Application.LogCallback onLog = (text, stack, type) => StartLog.Add(text);
            Application.logMessageReceived += onLog;
            new GameObject(ManagerName.Game).AddComponent<Main>();
            EngineLoop.RunFrame();
            Application.logMessageReceived -= onLog;
        }
        return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.RunFrame();
    }

    /// <summary>Swaps the facade singleton, so a test can start a second program beside the first.</summary>
    public static AppFacade SwapFacade(AppFacade facade)
    {
        FieldInfo field = typeof(AppFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
        AppFacade old = (AppFacade)field.GetValue(null);
        field.SetValue(null, facade);
        return old;
    }

    static string FindSrc([CallerFilePath] string self = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(self), "..", "src"));
    }
}
