using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using LuaFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program once for all tests, as the example does: the data path is src/, the scene
/// object "GameManager" gets Main, and frames run. A lua/ bundle wraps Main.lua's Main so that it
/// opens BarPanel, as a game's Main opens its first panel.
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
            Bundle("barpanel.assetbundle", "BarPanel.prefab", "{\"name\": \"BarPanel\"}");
            Bundle("lua/lua" + AppConst.ExtName, "Main.lua.bytes", File.ReadAllText(Src + "/LuaFramework/Lua/Main.lua") + @"
BarPanel = {}
function BarPanel.Awake(go) print('BarPanel.Awake', go) end
function BarPanel.Start() print('BarPanel.Start') end
local main = Main
function Main() main() LuaFramework.PanelManager.New():CreatePanel('BarPanel', function(go) print('BarPanel callback') end) end");
            new GameObject(ManagerName.Game).AddComponent<Main>();
            Frames(3);
            Application.logMessageReceived -= onLog;
        }
        return AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.RunFrame();
    }

    // A bundle in the stand-in's format: a zip archive, one entry per asset.
    public static void Bundle(string name, string entry, string content)
    {
        string path = Util.DataPath + name;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.Delete(path);
        using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
        using StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open());
        writer.Write(content);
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
