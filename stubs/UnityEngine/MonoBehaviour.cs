// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (UnityEngine.MonoBehaviour).
using System.Collections;

namespace UnityEngine;

public partial class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public static void print(object message) => Debug.Log(message);

    public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    public void StopCoroutine(Coroutine routine) => routine.done = true;
}

public sealed partial class WaitForEndOfFrame { }

public partial class AsyncOperation
{
    public bool isDone { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}

public sealed partial class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal bool done;
    internal object wait;      // what the routine yielded last
    internal int frame;        // frame of that yield
    internal int endOfFrame;   // frame whose end a WaitForEndOfFrame waits for
}
