// Stand-in for Unity's player loop: the scene, script messages, coroutines and deferred destroys (UnityEngine.EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine;

// Unity's engine runs this loop itself; here the program and the tests call RunFrame.
public static partial class EngineLoop
{
    internal static readonly List<GameObject> objects = new();
    static readonly List<MonoBehaviour> behaviours = new();
    static readonly List<Coroutine> coroutines = new();
    static readonly List<(Object obj, double due)> destroys = new();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new();
    internal static double time;
    internal static int frameCount;
    static bool inFrame, inEndOfFrame;

    // One frame: Start for new components, Update, coroutines, LateUpdate, UI mesh rebuilds,
    // end-of-frame coroutines, due destroys, then time advances.
    public static void RunFrame()
    {
        inFrame = true;
        frameCount++;
        SceneManager.Advance();
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b.awoken && !b.started && Live(b))
            {
                b.started = true;
                Call(b, "Start");
            }
        Each("Update");
        RunCoroutines(false);
        Each("LateUpdate");
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b is Graphic g && g.dirty && Live(g)) Guard(g.Rebuild);
        inEndOfFrame = true;
        RunCoroutines(true);
        inEndOfFrame = false;
        foreach (var d in destroys.ToArray())
            if (d.due <= time + 1e-6) { destroys.Remove(d); DestroyNow(d.obj); }
        behaviours.RemoveAll(b => b.destroyed);
        coroutines.RemoveAll(c => c.done);
        objects.RemoveAll(o => o.destroyed);
        time += Time.deltaTime;
        inFrame = false;
    }

    static bool Live(MonoBehaviour b) => !b.destroyed && b.isActiveAndEnabled;

    static void Each(string message)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b.started && Live(b)) Call(b, message);
    }

    static void Guard(Action action)
    {
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    // ---- messages ----

    static MethodInfo Message(Type type, string name)
    {
        lock (messages)
        {
            if (messages.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, name)] = found;
        }
    }

    static void Call(MonoBehaviour b, string name)
    {
        // Only parameterless methods are found. A Start or other message that returns IEnumerator
        // is invoked, but its enumerator is dropped, so its body never runs; Unity runs such a
        // Start as a coroutine.
        try { Message(b.GetType(), name)?.Invoke(b, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    internal static void SendMessage(GameObject go, string method, object value)
    {
        bool received = false;
        foreach (Component c in go.components.ToArray())
        {
            if (c is not MonoBehaviour b || b.destroyed) continue;
            MethodInfo m = null;
            for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    mi => mi.Name == method && Accepts(mi.GetParameters(), value));
            if (m == null) continue;
            received = true;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
    }

    static bool Accepts(ParameterInfo[] ps, object value) => ps.Length == 0 ||
        ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));

    // ---- scene membership and activation ----

    internal static void Added(Component c)
    {
        if (c is not MonoBehaviour b) return;
        behaviours.Add(b);
        if (b.gameObject.activeInHierarchy) Wake(b);
    }

    static void Wake(MonoBehaviour b)
    {
        if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
        if (b.enabled && !b.destroyed) Call(b, "OnEnable");
    }

    // A new clone joins the scene: register the whole tree first, then Awake/OnEnable top-down.
    internal static void Enter(GameObject root)
    {
        var tree = new List<GameObject>();
        void Walk(GameObject go) { tree.Add(go); foreach (Transform t in go.transform.children) Walk(t.gameObject); }
        Walk(root);
        foreach (GameObject go in tree)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (Component c in go.components) if (c is MonoBehaviour b) behaviours.Add(b);
        }
        foreach (GameObject go in tree)
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Wake(b);
    }

    internal static void ActiveChanged(GameObject go, bool active)
    {
        if (!go.inScene) return;
        foreach (Component c in go.components.ToArray())
        {
            if (c is not MonoBehaviour b || b.destroyed) continue;
            if (active) Wake(b);
            else
            {
                StopCoroutines(b);
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
        }
        foreach (Transform t in go.transform.children.ToArray())
            if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, active);
    }

    internal static void EnabledChanged(Behaviour be)
    {
        if (be is MonoBehaviour b && b.awoken && b.gameObject.inScene && b.gameObject.activeInHierarchy)
            Call(b, b.enabled ? "OnEnable" : "OnDisable");
    }

    internal static GameObject FindObject(string name)
    {
        bool rooted = name.StartsWith("/");
        string[] parts = name.TrimStart('/').Split('/');
        foreach (GameObject go in objects)
        {
            if (go.destroyed || !go.activeInHierarchy) continue;
            Transform t = go.transform;
            int i = parts.Length - 1;
            while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
            if (i < 0 && (!rooted || t == null)) return go;
        }
        return null;
    }

    // ---- destroy ----

    internal static void QueueDestroy(Object obj, float t)
    {
        if (obj != null) destroys.Add((obj, time + t));
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go)
        {
            DestroyTree(go);
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
        }
        else if (obj is Component c)
        {
            DestroyComponent(c);
            c.go.components.Remove(c);
        }
    }

    static void DestroyTree(GameObject go)
    {
        foreach (Component c in go.components.ToArray()) DestroyComponent(c);
        go.destroyed = true;
        foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
    }

    static void DestroyComponent(Component c)
    {
        if (c is MonoBehaviour b && c.go.inScene && !b.destroyed)
        {
            StopCoroutines(b);
            if (b.awoken)
            {
                if (b.isActiveAndEnabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
        }
        c.destroyed = true;
    }

    // ---- coroutines ----

    internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
    {
        var co = new Coroutine { owner = b, routine = routine };
        coroutines.Add(co);
        Step(co);
        return co;
    }

    internal static void StopCoroutines(MonoBehaviour b)
    {
        foreach (Coroutine co in coroutines)
            if (co.owner == b) co.done = true;
    }

    // Runs the routine up to its next yield.
    static void Step(Coroutine co)
    {
        bool more;
        try { more = co.routine.MoveNext(); }
        catch (Exception e) { Debug.LogException(e); co.done = true; return; }
        if (!more) { co.done = true; return; }
        co.wait = co.routine.Current;
        co.frame = frameCount;
        co.endOfFrame = inFrame && !inEndOfFrame ? frameCount : frameCount + 1;
    }

    static bool Ready(Coroutine co, bool endOfFrame)
    {
        if (co.wait is WaitForEndOfFrame) return endOfFrame && frameCount >= co.endOfFrame;
        if (endOfFrame || frameCount <= co.frame) return false;
        if (co.wait is AsyncOperation op) return op.isDone;
        // Any other yielded value, a Coroutine included, resumes on the next frame; Unity holds a
        // routine that yields a Coroutine until that one finishes.
        return co.wait is not WWW w || w.isDone;
    }

    static void RunCoroutines(bool endOfFrame)
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (co.done) continue;
            if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
            if (Ready(co, endOfFrame)) Step(co);
        }
    }
}
