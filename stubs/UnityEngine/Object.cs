// Stand-in for Unity's base object, Instantiate/Destroy and the serialization attributes (UnityEngine.Object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

public partial class Object
{
    string m_Name = "";
    internal bool destroyed;

    public string name { get => GetName(); set => m_Name = value; }
    internal virtual string GetName() => m_Name;

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object x, Object y)
    {
        bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
        if ((object)x == null || (object)y == null) return xNull && yNull;
        return ReferenceEquals(x, y);
    }
    public static bool operator !=(Object x, Object y) => !(x == y);
    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

    public static void Destroy(Object obj, float t = 0f) => EngineLoop.QueueDestroy(obj, t);
    public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent);
}

// Deep copy of a GameObject tree the way Unity's serializer does it.
static class Cloner
{
    // The game instantiates GameObjects only.
    internal static Object Instantiate(Object original, Transform parent)
    {
        // Any Object other than a GameObject makes this cast throw, unlike Unity, which clones a
        // component's whole GameObject and returns the matching component of the clone.
        var src = (GameObject)original;
        var map = new Dictionary<Object, Object>();
        GameObject clone = CloneTree(src, map);
        foreach (var pair in map)
            if (pair.Key is Component c) Serial.CopyFields(c, pair.Value, map);
        clone.name = src.name + "(Clone)";
        if (parent != null) clone.transform.SetParent(parent, false);
        else if (src.transform.parent != null) clone.transform.localPosition = src.transform.position;
        EngineLoop.Enter(clone);
        return clone;
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name, false) { layer = src.layer };
        go.activeSelfField = src.activeSelf;
        map[src] = go;
        foreach (Component c in src.components)
        {
            if (c is Transform)
            {
                if (c is RectTransform) go.EnsureRectTransform();
                map[c] = go.transform;
                continue;
            }
            var copy = (Component)Activator.CreateInstance(c.GetType(), true);
            go.Attach(copy);
            map[c] = copy;
        }
        foreach (Transform child in src.transform.children)
            CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
        return go;
    }
}

// Which fields Unity serializes (public or [SerializeField], of a serializable type), shared by
// Instantiate and JsonUtility.
static class Serial
{
    static readonly Dictionary<(Type, bool), FieldInfo[]> fields = new();
    static readonly object Skip = new();

    // forCopy adds the auto-property fields of the engine's own components, whose whole state
    // Unity copies on Instantiate.
    internal static FieldInfo[] Fields(Type type, bool forCopy = false)
    {
        lock (fields)
        {
            if (fields.TryGetValue((type, forCopy), out var cached)) return cached;
            var levels = new List<FieldInfo[]>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                levels.Insert(0, Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType) &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField)) ||
                         forCopy && t.Assembly == typeof(Object).Assembly && f.Name.EndsWith("k__BackingField"))));
            var all = new List<FieldInfo>();
            levels.ForEach(all.AddRange);
            return fields[(type, forCopy)] = all.ToArray();
        }
    }

    internal static Type ElementType(Type t) =>
        t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

    internal static bool IsSerializable(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        Type e = ElementType(t);
        if (e != null) return ElementType(e) == null && IsSerializable(e);
        return !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
    }

    internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
    {
        foreach (FieldInfo f in Fields(src.GetType(), true))
        {
            object v = Copy(f.GetValue(src), f.FieldType, map);
            if (v != Skip) f.SetValue(dst, v);
        }
    }

    static object Copy(object v, Type t, Dictionary<Object, Object> map)
    {
        // A null field stays null and a struct is copied as it is, so an Object reference inside a
        // serializable struct still points into the original tree; Unity instead gives empty
        // strings, lists and new class instances for nulls and remaps references at any depth.
        if (v == null || t.IsValueType || v is string) return v;
        if (v is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
        if (v is UnityEventBase) return Activator.CreateInstance(v.GetType(), true); // runtime listeners are not copied
        Type e = ElementType(t);
        if (e != null)
        {
            var src = (IList)v;
            IList list = t.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < src.Count; i++)
                if (t.IsArray) list[i] = Copy(src[i], e, map); else list.Add(Copy(src[i], e, map));
            return list;
        }
        object copy = JsonUtility.New(v.GetType());
        CopyFields(v, copy, map);
        return copy;
    }
}
