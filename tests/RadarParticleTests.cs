/*
 * Drives a RadarChart and ParticleAutoDestruction from a Lua script and the frame loop, and checks
 * the results against hand-worked numbers. StartWithScript starts the shared program and loads the
 * RadarTest table from a temporary file. Corners calls RadarTest.Draw, runs one frame so the chart
 * rebuilds, and reads one corner vertex per fan triangle. AssertCorners compares those corners
 * with polar coordinates. The particle tests check that destruction waits out lifeTime and that
 * static and instance scaling both double sizes and speeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RadarParticleTests
{
    /// <summary>
    /// Draw's form picks two, three or four arguments to SetRadarData, so one test covers each call
    /// shape; Scale calls the static helper and then the instance method on the same object.
    /// </summary>
    const string Script = @"
RadarTest = {}
function RadarTest.Draw(chart, form)
	if form == 2 then chart:SetRadarData({50, 100, 25}, {100, 100, 100})
	elseif form == 3 then chart:SetRadarData({50, 100, 25}, {100, 100, 100}, 0)
	else chart:SetRadarData({50, 100, 25}, {100, 100, 100}, 0, false) end
	chart:refresh()
end
function RadarTest.Scale(go, effect)
	ParticleAutoDestruction.ScaleParticleSystem(go, 2)
	effect:ScaleParticleSystem(2)
end
";

    static LuaManager StartWithScript()
    {
        LuaManager lua = TestProgram.Start();
        string file = Path.Combine(Path.GetTempPath(), "radar-" + Guid.NewGuid().ToString("N") + ".lua");
        File.WriteAllText(file, Script);
        lua.DoFile(file);
        File.Delete(file);
        return lua;
    }

    // The fan is (centre, corner i, corner i + 1), so corner i is the second vertex of triangle i.
    static Vector3[] Corners(LuaManager lua, RadarChart chart, int form)
    {
        lua.CallFunction("RadarTest.Draw", chart, form);
        TestProgram.Frames(1);
        var stream = new List<UIVertex>();
        chart.builtMesh.GetUIVertexStream(stream);
        // Three triangles of three vertices each, so a count other than 9 fails before the indices
        // below are read.
        Assert.Equal(9, stream.Count);
        return new[] { stream[1].position, stream[4].position, stream[7].position };
    }

    static void AssertCorners(Vector3[] corners, int startAngle, int turn)
    {
        float[] lengths = { 50, 100, 25 };
        for (int i = 0; i < 3; i++)
        {
            // Corner i sits turn * 120 * i degrees from startAngle; with 90 and -1, corner 1 is at
            // -30 degrees, so x = 100 * cos(-30°) ≈ 86.603 and y = -50.
            double angle = (startAngle + turn * 120 * i) * Math.PI / 180;
            Assert.Equal(lengths[i] * Math.Cos(angle), corners[i].x, 3);
            Assert.Equal(lengths[i] * Math.Sin(angle), corners[i].y, 3);
        }
    }

    [Fact]
    public void GetRadarAddsOneChartWhoseLuaDataSetsTheCorners()
    {
        LuaManager lua = StartWithScript();
        GameObject root = new GameObject("RadarView");
        GameObject child = new GameObject("Chart");
        child.transform.SetParent(root.transform);
        try
        {
            LuaBaseView view = root.AddComponent<LuaBaseView>();
            RadarChart chart = view.GetRadar("Chart");
            // The same component comes back and the child holds just one, so a second GetRadar
            // call does not add another chart.
            Assert.Same(chart, view.GetRadar("Chart"));
            Assert.Single(child.GetComponents<RadarChart>());
            // Radius is half the smaller side: 100.
            chart.rectTransform.sizeDelta = new Vector2(200, 300);

            // Two arguments start at 90 degrees and turn clockwise, three start at 0 clockwise,
            // and four with false start at 0 counterclockwise.
            AssertCorners(Corners(lua, chart, 2), 90, -1);
            AssertCorners(Corners(lua, chart, 3), 0, -1);
            AssertCorners(Corners(lua, chart, 4), 0, 1);
        }
        finally
        {
            Object.DestroyImmediate(root);
        }
    }

    [Fact]
    public void LifeTimeDestroysTheObjectAfterThatManySecondsOfFrames()
    {
        TestProgram.Start();
        GameObject go = new GameObject("Effect");
        try
        {
            go.AddComponent<ParticleAutoDestruction>().lifeTime = 0.5f;
            // The frame that runs Start, then frames until half a second has gone by.
            int frames = (int)Math.Round(0.5f / Time.deltaTime);
            TestProgram.Frames(frames);
            // Unity's == reports a destroyed object as null, so the object must survive exactly
            // that many frames and be gone after one more.
            Assert.False(go == null);
            TestProgram.Frames(1);
            Assert.True(go == null);
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void ScaleParticleSystemScalesObjectSizesAndSpeedsInBothForms()
    {
        LuaManager lua = StartWithScript();
        GameObject go = new GameObject("Effect");
        GameObject child = new GameObject("Sparks");
        child.transform.SetParent(go.transform);
        try
        {
            ParticleAutoDestruction effect = go.AddComponent<ParticleAutoDestruction>();
            ParticleSystem[] systems = { go.AddComponent<ParticleSystem>(), child.AddComponent<ParticleSystem>() };
            systems[1].startSize = 3;
            // The child is inactive, yet its system is still scaled below while its own transform
            // stays at one.
            child.SetActive(false);

            effect.ScaleParticleSystem(2);
            Assert.Equal(Vector3.one * 2, go.transform.localScale);
            Assert.Equal(new[] { 2f, 6f }, Array.ConvertAll(systems, s => s.startSize));
            // Speeds reach 10 after one doubling, so both systems start at 5.
            Assert.Equal(new[] { 10f, 10f }, Array.ConvertAll(systems, s => s.startSpeed));

            // Lua calls the static form, then the instance one: two more doublings.
            lua.CallFunction("RadarTest.Scale", go, effect);
            // Two more doublings: scale 2 → 8, child size 6 → 24, speeds 10 → 40.
            Assert.Equal(Vector3.one * 8, go.transform.localScale);
            Assert.Equal(new[] { 8f, 24f }, Array.ConvertAll(systems, s => s.startSize));
            Assert.Equal(new[] { 40f, 40f }, Array.ConvertAll(systems, s => s.startSpeed));
            Assert.Equal(Vector3.one, child.transform.localScale);
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }
}
