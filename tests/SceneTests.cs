/*
 * Checks scene switching through SManager, per-frame Lua calls through FixUpdateManager, and
 * RandomMove's wandering. Funcs loads a script whose two returned closures count scene loads and
 * ticks in the SceneTest table. It keeps the LuaManager in the static field that Got reads those
 * counters through. The scene test unhooks SManager's sceneLoaded handler in finally and loads
 * start, so later tests begin from the same scene without calling into Lua.
 */
using System;
using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class SceneTests
{
    const string Script = @"
SceneTest = { n = 0, ticks = 0 }
function SceneTest.Funcs()
  return function(scene) SceneTest.n = SceneTest.n + 1; SceneTest.scene = scene end,
    function() SceneTest.ticks = SceneTest.ticks + 1 end
end
function SceneTest.Get() return SceneTest.n, SceneTest.scene, SceneTest.ticks end
";

    static LuaManager lua;

    static LuaFunction[] Funcs()
    {
        lua = TestProgram.Start();
        string file = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N") + ".lua");
        File.WriteAllText(file, Script);
        lua.DoFile(file);
        File.Delete(file);
        return Array.ConvertAll(lua.CallFunction("SceneTest.Funcs"), o => (LuaFunction)o);
    }

    static (double calls, string scene, double ticks) Got()
    {
        object[] r = lua.CallFunction("SceneTest.Get");
        // Lua numbers come back as double, and the scene arrives as a Scene value reduced to its
        // name, or null before any load.
        return ((double)r[0], r[1] == null ? null : ((Scene)r[1]).name, (double)r[2]);
    }

    [Fact]
    public void SwitchingScenesCallsLuaOnceAndAsyncWaitsForActivation()
    {
        SManager.Ins.Init(Funcs()[0]);
        try
        {
            SManager.Ins.SwitchScene("main");
            Assert.Equal((1.0, "main"), (Got().calls, Got().scene));
            Assert.Equal("main", SManager.Ins.GetSceneName());

            SManager.Ins.SwitchSceneAsync("battle");
            // Without allowing activation, three frames must leave both the scene and the Lua
            // count unchanged.
            TestProgram.Frames(3);
            Assert.Equal("main", SManager.Ins.GetSceneName());
            Assert.Equal(1.0, Got().calls);
            SManager.Ins.SetallowSceneActivation();
            TestProgram.Frames(1);
            Assert.Equal((2.0, "battle"), (Got().calls, Got().scene));
            Assert.Equal("battle", SManager.Ins.GetSceneName());
            Assert.True(SManager.Ins.asopen.isDone);
        }
        finally
        {
            // Removal needs a delegate equal to the subscribed one, so it is built from
            // SManager.Ins and the handler's name.
            SceneManager.sceneLoaded -= (UnityAction<Scene, LoadSceneMode>)Delegate.CreateDelegate(
                typeof(UnityAction<Scene, LoadSceneMode>), SManager.Ins, "HandleSceneSwitched");
            SceneManager.LoadScene("start");
        }
    }

    [Fact]
    public void FixUpdateCallsLuaEachFrameUntilNull()
    {
        LuaFunction tick = Funcs()[1];
        var go = new GameObject("fix");
        go.AddComponent<FixUpdateManager>();
        double before = Got().ticks;
        FixUpdateManager.LuaFun(tick);
        TestProgram.Frames(3);
        Assert.Equal(before + 3, Got().ticks);
        // Null stops the calls: two more frames leave ticks at before + 3.
        FixUpdateManager.LuaFun(null);
        TestProgram.Frames(2);
        Assert.Equal(before + 3, Got().ticks);
        Object.DestroyImmediate(go);
    }

    [Fact]
    public void RandomMoveEasesTowardTargetsOnScreenAndPicksNewOnesNearThem()
    {
        TestProgram.Start();
        // A 400 by 200 screen gives the bounds below: x from -200 to 199, y from -100 to 99, each
        // with 0.01 of slack.
        Screen.width = 400;
        Screen.height = 200;
        var go = new GameObject("wanderer");
        go.AddComponent<RandomMove>();
        Transform t = go.transform;
        Vector3? target = null;
        int picks = 0;
        try
        {
            // 600 frames bound the loop, which ends once three targets have been seen.
            for (int i = 0; i < 600 && picks < 3; i++)
            {
                Vector3 before = t.localPosition;
                TestProgram.Frames(1);
                Vector3 step = t.localPosition - before;
                if (step.magnitude == 0)
                {
                    // No move: a new target was picked, so the last one was within 10 units.
                    Assert.True(target == null || Vector3.Distance(target.Value, before) < 10);
                    target = null;
                    continue;
                }
                // Each frame covers deltaTime of the remaining gap, so the target is found from the step.
                Vector3 aim = before + step / Time.deltaTime;
                // For example, at deltaTime 0.02 a target 100 ahead gives a step of 2, and before
                // + 2 / 0.02 recovers it; the first moving frame after a pick records that target.
                if (target == null)
                {
                    picks++;
                    Assert.InRange(aim.x, -200.01f, 199.01f);
                    Assert.InRange(aim.y, -100.01f, 99.01f);
                    Assert.InRange(aim.z, -10.01f, 9.01f);
                    target = aim;
                }
                Assert.True(Vector3.Distance(aim, target.Value) < 0.05f);
                // Movement only happens while still 10 or more from the target, matching the pick
                // rule above.
                Assert.True(Vector3.Distance(before, target.Value) >= 10);
            }
            Assert.Equal(3, picks);
        }
        finally
        {
            Object.DestroyImmediate(go);
            Screen.width = 1920;
            Screen.height = 1080;
        }
    }
}
