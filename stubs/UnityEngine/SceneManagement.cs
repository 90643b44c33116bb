// Stand-in for Unity's scene loading and AsyncOperation (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single }

public partial struct Scene
{
    internal Scene(string name) { this.name = name; }
    public string name { get; }
}

// Scenes hold no objects: loading one only renames the active scene and raises sceneLoaded.
public static partial class SceneManager
{
    static Scene active = new Scene("start");
    static readonly List<(AsyncOperation op, string name)> pending = new();

    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

    public static Scene GetActiveScene() => active;
    public static void LoadScene(string sceneName) => Activate(sceneName);

    // Activates on a following frame once allowSceneActivation is true.
    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        var op = new AsyncOperation();
        pending.Add((op, sceneName));
        return op;
    }

    internal static void Advance()
    {
        foreach (var p in pending.ToArray())
        {
            if (!p.op.allowSceneActivation) continue;
            pending.Remove(p);
            Activate(p.name);
            p.op.isDone = true;
        }
    }

    static void Activate(string name)
    {
        active = new Scene(name);
        try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
        catch (Exception e) { Debug.LogException(e); }
    }
}
