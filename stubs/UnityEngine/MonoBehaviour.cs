// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (UnityEngine.MonoBehaviour).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public partial class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public static void print(object message) => Debug.Log(message);

    public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, routine);
    public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, null);
}

public partial class YieldInstruction { }

public sealed partial class WaitForEndOfFrame : YieldInstruction { }

public sealed partial class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public abstract partial class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public void Reset() { }
}

public partial class AsyncOperation : YieldInstruction
{
    public bool isDone { get; internal set; }
    public float progress { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}

public sealed partial class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal readonly Stack<IEnumerator> stack = new();
    internal bool done;
    internal object wait;      // what the routine yielded last
    internal int frame;        // frame of that yield
    internal int endOfFrame;   // frame whose end a WaitForEndOfFrame waits for
    internal double until;     // time a WaitForSeconds waits for
}
