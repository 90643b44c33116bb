// Stand-in for Unity's GameObject, Component and Behaviour (UnityEngine.GameObject).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine;

public sealed partial class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool activeSelfField = true;
    internal bool inScene; // false for prefab assets and clones under construction

    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        Attach(new Transform());
        if (inScene) { this.inScene = true; EngineLoop.objects.Add(this); }
    }

    public Transform transform => (Transform)components[0];
    public GameObject gameObject => this;
    /// <summary>
    /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
    /// </summary>
    public int layer { get; set; }
    public bool activeSelf => activeSelfField;
    public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (activeSelfField == value) return;
        bool before = activeInHierarchy;
        activeSelfField = value;
        if (before != activeInHierarchy) EngineLoop.ActiveChanged(this, !before);
    }

    public static GameObject Find(string name) => EngineLoop.FindObject(name);

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type componentType)
    {
        // This stub hands back the existing transform; Unity refuses a second Transform and
        // returns null.
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            if (componentType == typeof(RectTransform)) EnsureRectTransform();
            return transform;
        }
        if (typeof(UIBehaviour).IsAssignableFrom(componentType)) EnsureRectTransform();
        var c = (Component)Activator.CreateInstance(componentType, true);
        Attach(c);
        if (inScene) EngineLoop.Added(c);
        return c;
    }

    internal void Attach(Component c)
    {
        c.go = this;
        components.Add(c);
    }

    // UI components need a RectTransform; Unity swaps the Transform for one when they are added.
    internal void EnsureRectTransform()
    {
        if (transform is RectTransform) return;
        Transform old = transform;
        var rt = new RectTransform { go = this, localPosition = old.localPosition, localScale = old.localScale };
        rt.parentT = old.parentT;
        if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
        rt.children.AddRange(old.children);
        foreach (Transform child in rt.children) child.parentT = rt;
        components[0] = rt;
        old.destroyed = true;
    }

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public T[] GetComponents<T>() => components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var found = new List<T>();
        Collect(this, includeInactive, found);
        return found.ToArray();
    }
    static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
    {
        if (!includeInactive && !go.activeInHierarchy) return;
        foreach (Component c in go.components) if (c is T t) found.Add(t);
        foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
    }

    // Calls methodName on every MonoBehaviour of this object, private ones too.
    public void SendMessage(string methodName, object value = null) => EngineLoop.SendMessage(this, methodName, value);
}

public partial class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    internal override string GetName() => go != null ? go.name : base.GetName();

    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
}

public partial class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set { if (m_Enabled != value) { m_Enabled = value; EngineLoop.EnabledChanged(this); } }
    }
    public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
}
