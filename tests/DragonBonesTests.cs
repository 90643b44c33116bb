/*
 * Drives the shared DraBonManager against armature data written into a fresh asset bundle for each
 * test, checking slot swaps, effects placed in slots, thrown armatures and Lua-driven moves. The
 * constructor points dataPath and persistentDataPath at a new temp folder and writes the bundle
 * and a hit prefab there; Dispose destroys every object in made, restores both paths and deletes
 * the folder. Time passes through TestProgram.Frames, and expected positions follow from the slot
 * offsets in Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DragonBones;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DragonBonesTests : IDisposable
{
    /// <summary>
    /// The constructor turns the single quotes into double quotes before storing this as the
    /// bundle's JSON.
    /// </summary>
    const string Data = @"{'armatures': [
{'name': 'hero', 'animations': [{'name': 'idle', 'duration': 0.5}],
 'slots': [{'name': 'body'}, {'name': 'weapon', 'x': 2, 'y': 1, 'displays': ['sword', 'axe']}, {'name': 'hand', 'x': -1, 'y': 3}]},
{'name': 'holder', 'slots': [{'name': 'fx', 'y': 1}]},
{'name': 'spark', 'animations': [{'name': 'idle', 'duration': 0.5}]},
{'name': 'weapon', 'slots': [{'name': 'weapon', 'displays': ['axe']}], 'animations': [{'name': 'throw', 'duration': 0.5}]}]}";

    readonly string temp = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// xUnit builds a new instance for each test, so each test loads its data under its own bundle
    /// name.
    /// </summary>
    readonly string res = "units" + Guid.NewGuid().ToString("N");
    readonly string dataPath = Application.dataPath, persistent = Application.persistentDataPath;
    readonly List<GameObject> made = new List<GameObject>();
    readonly DraBonManager db = DraBonManager.Ins;

    public DragonBonesTests()
    {
        Application.persistentDataPath = temp;
        Application.dataPath = temp;
        TestProgram.Bundle("dbres/" + res + ".assetbundle", "Assets/DragonBones/units.asset", Data.Replace('\'', '"'));
        Directory.CreateDirectory(temp + "/Resources/p/Prefabs");
        File.WriteAllText(temp + "/Resources/p/Prefabs/hit.prefab", "{\"name\": \"hit\", \"components\": [\"UnityEngine.ParticleSystem\"]}");
    }

    public void Dispose()
    {
        made.ForEach(Object.DestroyImmediate);
        Application.dataPath = dataPath;
        Application.persistentDataPath = persistent;
        Directory.Delete(temp, true);
    }

    UnityArmatureComponent Hero(Vector3 at)
    {
        GameObject go = new GameObject("hero");
        made.Add(go);
        go.transform.localPosition = at;
        return db.BuildUnityArmature(go, "hero");
    }

    /// <summary>
    /// Rounds seconds to whole frames at the current deltaTime; at 0.02 s a frame, Seconds(0.4f)
    /// steps 20 frames.
    /// </summary>
    static void Seconds(float s) => TestProgram.Frames((int)Math.Round(s / Time.deltaTime));
    static void Near(Vector3 want, Vector3 got) => Assert.True(want == got, want + " != " + got);

    [Fact]
    public void LoadedArmatureSwapsSlotsAndPlacesParticles()
    {
        db.LoadMons("missing");
        db.LoadData(res);
        UnityArmatureComponent uac = Hero(new Vector3(10, 0, 0));
        Assert.Same(uac, made[0].GetComponent<UnityArmatureComponent>());

        Assert.True(db.ReplaceSlot(uac, "weapon", "axe"));
        // axe is the second display listed for the weapon slot, hence index 1.
        Assert.Equal(1, ((UnitySlot)uac.armature.GetSlot("weapon")).displayIndex);
        // holder is an armature name, so hand takes it as a child armature; tail is not a slot and
        // dragon is neither a display nor an armature, so both calls fail.
        Assert.True(db.ReplaceSlot(uac, "hand", "holder"));
        Assert.False(db.ReplaceSlot(uac, "tail", "axe"));
        Assert.False(db.ReplaceSlot(uac, "hand", "dragon"));

        db.PlaceEffectInSlot(uac, "weapon", "hit");
        GameObject hit = GameObject.Find("hit(Clone)");
        made.Add(hit);
        Assert.Equal(3, hit.layer);
        // The hero at (10,0,0) plus the weapon slot offset (2,1) gives (12,1,0).
        Near(new Vector3(12, 1, 0), hit.transform.position);
    }

    [Fact]
    public void SlotEffectsPlayOnceOrFlyOneSecondThenGo()
    {
        foreach (string name in new[] { "ember", "bonefx" })
            TestProgram.Bundle("dbres/" + (name == "ember" ? "embers" : "boneeffect") + ".assetbundle", name + ".asset",
                "{\"armatures\": [{\"name\": \"" + name + "\", \"animations\": [{\"name\": \"idle\", \"duration\": 0.5}]}]}");
        db.LoadMons(res);
        db.LoadEffectData("embers");
        db.LoadBoneEffectData();
        UnityArmatureComponent uac = Hero(new Vector3(10, 0, 5));
        db.ReplaceSlot(uac, "hand", "holder");
        Slot fx = uac.armature.GetSlot("hand").childArmature.GetSlot("fx");
        foreach (bool independent in new[] { false, true })
        {
            Armature effect = db.ReplaceSlotEffect(uac, "hand", "fx", "ember", independent);
            GameObject shown = (GameObject)effect.display;
            made.Add(shown);
            // An independent effect sits at the world place of fx: hero x 10 plus hand -1 gives 9,
            // hand y 3 plus fx y 1 gives 4; the hero's z of 5 is not carried over.
            if (independent) Near(new Vector3(9, 4, 0), shown.transform.position);
            Assert.Same(independent ? null : ((GameObject)fx.display).transform, shown.transform.parent);
            // The ember's idle lasts 0.5 s: the effect is still in the slot at 0.4 s, and by 0.6 s
            // it is gone and its display destroyed.
            Seconds(0.4f);
            Assert.Same(effect, fx.childArmature);
            Seconds(0.2f);
            Assert.Null(fx.childArmature);
            Assert.True(shown == null);
        }

        // Flies from fx at (9,4,0) to (-1,4,0) over one second, so after 0.5 s it is halfway, at
        // (4,4,0); at the end it is removed.
        db.BuildTweenArmature(uac, "hand", "fx", "bonefx", new Vector3(-1, 4, 0));
        Transform orb = ((GameObject)fx.childArmature.display).transform;
        Seconds(0.5f);
        Near(new Vector3(4, 4, 0), orb.position);
        Seconds(0.5f);
        Near(new Vector3(-1, 4, 0), orb.position);
        Assert.Null(fx.childArmature);
        Assert.True(orb.gameObject == null);
    }

    [Fact]
    public void ThrowsFlyFromSlotToSlotOverOnePlay()
    {
        db.LoadMons(res);
        UnityArmatureComponent from = Hero(Vector3.zero), to = Hero(new Vector3(10, 0, 0));
        // Without the weapon armature, or with no display of that name, nothing is thrown or left.
        ((IDictionary)typeof(UnityFactory).GetField("armatures", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UnityFactory.factory)).Remove("weapon");
        db.ThrowWeaponTo(from, "axe", to, "body");
        db.LoadMons(res);
        db.ThrowWeaponTo(from, "bow", to, "body");
        TestProgram.Frames(1);
        Assert.Null(GameObject.Find("/weapon"));
        db.ThrowArmatureTo(from, "weapon", to, "hand", "spark");
        db.ThrowWeaponTo(from, "axe", to, "body");
        Transform spark = GameObject.Find("/spark").transform, weapon = GameObject.Find("/weapon").transform;
        Seconds(0.2f);
        // After 0.2 of 0.5 s both are 40% along: the spark goes from the weapon slot (2,1) to the
        // other hero's hand (9,3), giving (4.8,1.8); the axe goes from (2,1) to the body at
        // (10,0), giving (5.2,0.6).
        Near(new Vector3(4.8f, 1.8f, 0), spark.position);
        Near(new Vector3(5.2f, 0.6f, 0), weapon.position);
        Seconds(0.3f);
        Near(new Vector3(9, 3, 0), spark.position);
        Near(new Vector3(10, 0, 0), weapon.position);
        Assert.True(spark.gameObject == null && weapon.gameObject == null);
    }

    [Fact]
    public void LuaMovesCallBackAtTheEnd()
    {
        db.LoadMons(res);
        using LuaState lua = new LuaState();
        lua.Start();
        lua.DoString(@"log = {}
function moved() table.insert(log, 'moved') end
function armDone(arm) table.insert(log, arm) end
points = { {x = 3, y = 1, z = 0}, {x = 1, y = 1, z = 0} }");
        GameObject box = new GameObject("box");
        Armature arm = UnityFactory.factory.BuildArmature("spark");
        Transform t = ((GameObject)arm.display).transform;
        made.AddRange(new[] { box, t.gameObject });

        db.DOMove(box, new Vector3(4, 0, 0), 0.5f, lua.GetFunction("moved"));
        db.DOMoveArm(arm, new Vector3(3, 0, 0), 0.5f, lua.GetFunction("armDone"), true);
        // The flip is set when the move starts, not when it ends.
        Assert.True(arm.flipX);
        Seconds(0.5f);
        Near(new Vector3(4, 0, 0), box.transform.position);
        Near(new Vector3(3, 0, 0), t.position);
        LuaTable log = lua.GetTable("log");
        // Lua tables count from 1: the box's callback comes first, then armDone, which receives
        // the armature itself.
        Assert.Equal(2, log.Length);
        Assert.Equal("moved", log[1]);
        Assert.Same(arm, log[2]);

        db.DOMoveArm(arm, new Vector3(3, 0, 0), 0.1f, null, false);
        // false clears the flip, and the null callback adds nothing to the log.
        Assert.False(arm.flipX);
        Seconds(0.1f);
        db.DOMovePath(arm, lua.GetTable("points"), 1.5f, lua.GetFunction("armDone"), false);
        Seconds(1f);
        Assert.Equal(2, log.Length);
        // From (3,0,0) the path runs 1 unit up, then 2 units left, 3 units in 1.5 s; after 1 s it
        // has covered 2 units, which puts it at (2,1,0), so the speed along the path is constant.
        Near(new Vector3(2, 1, 0), t.position);
        Seconds(0.5f);
        Near(new Vector3(1, 1, 0), t.position);
        // armDone runs once, at the end of the whole path.
        Assert.Equal(3, log.Length);
    }
}
