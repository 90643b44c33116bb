// Stand-in for Unity's scene loading and AsyncOperation (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public partial struct Scene
{
    internal Scene(string name) { this.name = name; }
    public string name { get; }
}

// Scenes hold no objects here: loading one only changes the active scene name and raises
// sceneLoaded; the objects already in the scene stay.
public static partial class SceneManager
{
    const string StartScene = "start";
    static Scene active = new Scene(StartScene);
    static readonly List<(AsyncOperation op, string name, LoadSceneMode mode)> pending = new();

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => active;
    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Activate(sceneName, mode);

    // Loads on the next frames: stays at progress 0.9 while allowSceneActivation is false,
    // otherwise activates on a following frame.
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        var op = new AsyncOperation();
        pending.Add((op, sceneName, mode));
        return op;
    }

    internal static void Advance()
    {
        foreach (var p in pending.ToArray())
        {
            if (!p.op.allowSceneActivation) { p.op.progress = 0.9f; continue; }
            pending.Remove(p);
            Activate(p.name, p.mode);
            p.op.progress = 1f;
            p.op.isDone = true;
        }
    }

    static void Activate(string name, LoadSceneMode mode)
    {
        var scene = new Scene(name);
        if (mode == LoadSceneMode.Single) active = scene;
        try { sceneLoaded?.Invoke(scene, mode); }
        catch (Exception e) { Debug.LogException(e); }
    }

    internal static void ResetScenes()
    {
        active = new Scene(StartScene);
        pending.Clear();
        sceneLoaded = null;
    }
}
