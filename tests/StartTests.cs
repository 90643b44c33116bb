/*
 * Checks start-up: Main adds the managers in a set order, runs Main.lua and opens BarPanel, and a
 * second StartUp adds nothing. The second test swaps the facade singleton out to start again,
 * first with no Lua sources and then with no GameManager object. It restores names, singletons,
 * data path and facade in finally.
 */
using System.Linq;
using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartAddsManagersInOrderRunsMainLuaAndOnlyOnce()
    {
        LuaManager lua = TestProgram.Start();
        Assert.NotNull(lua);
        Assert.True(GameManager.initialize);
        Assert.Contains("Main.lua: game started", TestProgram.StartLog);
        // The panel Main opens reaches Lua's Awake, then the callback and Start.
        Assert.Equal(new[] { "BarPanel.Awake\tBarPanel (UnityEngine.GameObject)", "BarPanel callback", "BarPanel.Start" },
            TestProgram.StartLog.Where(s => s.StartsWith("BarPanel")));
        GameObject gm = GameObject.Find(ManagerName.Game);
        string[] expected = { "Main", "AppView", "TimerManager", "CoroutineManager", "GameNetManager", "SDKManager",
            "LuaManager", "SoundManager", "ThreadManager", "ObjectPoolManager", "GameManager" };
        // Types are compared in order, so adding or reordering a manager fails here.
        Assert.Equal(expected, gm.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name));
        Assert.Same(gm.GetComponent<SDKManager>(), AppFacade.Instance.GetManager<SDKManager>(ManagerName.Sdk));
        Assert.Same(gm.GetComponent<GameManager>(), AppFacade.Instance.GetManager<GameManager>(ManagerName.Game));

        AppFacade.Instance.StartUp();
        // The count stays at 11, so a second StartUp adds no managers.
        Assert.Equal(expected.Length, gm.GetComponents<MonoBehaviour>().Length);
    }

    [Fact]
    public void MissingLuaSourcesCreateNothingAndAMissingGameManagerIsMade()
    {
        TestProgram.Start();
        GameObject first = GameObject.Find(ManagerName.Game);
        (TimerManager timers, CoroutineManager coroutines) = (TimerManager.ins, CoroutineManager.ins);
        string dataPath = Application.dataPath;
        // With a null facade the next Main starts a fresh program beside the first.
        AppFacade started = TestProgram.SwapFacade(null);
        string error = null;
        Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Error) error = text; };
        Application.logMessageReceived += onLog;
        try
        {
            // The persistent folder holds no Main.lua, so the error must name it and Other must
            // keep only Main.
            Application.dataPath = TestProgram.Persistent;
            GameObject other = new GameObject("Other");
            other.AddComponent<Main>();
            EngineLoop.RunFrame();
            Assert.Contains("Main.lua", error);
            Assert.Single(other.GetComponents<MonoBehaviour>());
            Object.Destroy(other);

            Application.dataPath = dataPath;
            TestProgram.SwapFacade(null);
            // Renamed, the first object no longer matches Find, so StartUp must make a new
            // GameManager with its managers.
            first.name = "Started";
            AppFacade.Instance.StartUp();
            GameObject made = GameObject.Find(ManagerName.Game);
            Assert.NotNull(made.GetComponent<TimerManager>());
            Assert.Same(made.GetComponent<GameManager>(), AppFacade.Instance.GetManager<GameManager>(ManagerName.Game));
            Object.DestroyImmediate(made);
        }
        finally
        {
            first.name = ManagerName.Game;
            (TimerManager.ins, CoroutineManager.ins) = (timers, coroutines);
            Application.logMessageReceived -= onLog;
            Application.dataPath = dataPath;
            TestProgram.SwapFacade(started);
        }
    }
}
