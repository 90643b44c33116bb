// Stand-in for Unity's Transform hierarchy and RectTransform (UnityEngine.Transform).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public partial class Transform : Component, IEnumerable
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();
    [SerializeField] Vector3 m_LocalPosition;
    [SerializeField] Vector3 m_LocalScale = Vector3.one;

    internal Transform() { }

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    // World values follow the parent chain of positions and scales; there is no rotation.
    public Vector3 position
    {
        get => parentT == null ? m_LocalPosition : parentT.position + Vector3.Scale(parentT.lossyScale, m_LocalPosition);
        set => m_LocalPosition = parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale);
    }
    /// <summary>
    /// lossyScale is internal in this stub, while Unity exposes it as a public read-only property.
    /// </summary>
    internal Vector3 lossyScale => parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale);
    static Vector3 Divide(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    public Transform parent => parentT;
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        Vector3 pos = position, scale = lossyScale;
        bool before = gameObject.activeInHierarchy;
        parentT?.children.Remove(this);
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            m_LocalScale = p == null ? scale : Divide(scale, p.lossyScale);
        }
        if (before != gameObject.activeInHierarchy) EngineLoop.ActiveChanged(gameObject, !before);
    }

    // "a/b" walks down by child names; inactive children are found too.
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (string part in n.Split('/'))
        {
            t = t.children.Find(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }

    public IEnumerator GetEnumerator()
    {
        for (int i = 0; i < children.Count; i++) yield return children[i];
    }
}

public sealed partial class RectTransform : Transform
{
    [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

    internal RectTransform() { }

    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
}
