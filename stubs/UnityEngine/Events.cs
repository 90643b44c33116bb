// Stand-in for Unity's events and actions (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

[Serializable]
public abstract partial class UnityEventBase
{
    internal readonly List<Delegate> calls = new();
    /// <summary>
    /// Only runtime listeners exist here; Unity events also hold persistent listeners set in the
    /// inspector, which RemoveAllListeners leaves in place.
    /// </summary>
    public void RemoveAllListeners() => calls.Clear();
}

// Listeners run in the order they were added; an exception goes to the caller of Invoke.
[Serializable]
public partial class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => calls.Add(call);
    public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
}

[Serializable]
public partial class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => calls.Add(call);
    public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
    public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
}

[Serializable]
public partial class UnityEvent<T0, T1> : UnityEventBase
{
    public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
    public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in calls.ToArray()) call(arg0, arg1); }
}
