// Stand-in for Unity's JSON serializer of public and [SerializeField] fields (UnityEngine.JsonUtility).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public static partial class JsonUtility
{
    public static string ToJson(object obj) => ToJson(obj, false);
    public static string ToJson(object obj, bool prettyPrint)
    {
        if (obj == null) return "";
        var sb = new StringBuilder();
        WriteObject(sb, obj, prettyPrint, 0);
        return sb.ToString();
    }

    public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
    public static object FromJson(string json, Type type)
    {
        if (string.IsNullOrEmpty(json)) return null;
        object obj = New(type);
        FromJsonOverwrite(json, obj);
        return obj;
    }
    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
        using JsonDocument doc = JsonDocument.Parse(json);
        Fill(doc.RootElement, objectToOverwrite);
    }

    internal static object New(Type t)
    {
        if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
        if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            return Activator.CreateInstance(t, true);
        return RuntimeHelpers.GetUninitializedObject(t);
    }

    // ---- writing, in Unity's layout: compact, or 4-space indents with "key": value ----

    static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
    {
        sb.Append('{');
        bool any = false;
        foreach (FieldInfo f in Serial.Fields(obj.GetType()))
        {
            if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
            sb.Append(any ? "," : "");
            any = true;
            Indent(sb, pretty, depth + 1);
            WriteString(sb, f.Name);
            sb.Append(pretty ? ": " : ":");
            WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
        }
        if (any) Indent(sb, pretty, depth);
        sb.Append('}');
    }

    static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int depth)
    {
        Type element = Serial.ElementType(t);
        if (t == typeof(string)) WriteString(sb, (string)v ?? "");
        else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
        else if (t.IsEnum) sb.Append(Convert.ToInt64(v));
        else if (t == typeof(float) || t == typeof(double))
        {
            string s = t == typeof(float) ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : ((double)v).ToString("R", CultureInfo.InvariantCulture);
            sb.Append(s).Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? ".0" : "");
        }
        else if (t.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
        else if (element != null)
        {
            var list = (IList)v;
            sb.Append('[');
            for (int i = 0; list != null && i < list.Count; i++)
            {
                sb.Append(i > 0 ? "," : "");
                Indent(sb, pretty, depth + 1);
                WriteValue(sb, list[i], element, pretty, depth + 1);
            }
            if (list != null && list.Count > 0) Indent(sb, pretty, depth);
            sb.Append(']');
        }
        else WriteObject(sb, v ?? New(t), pretty, depth);
    }

    static void Indent(StringBuilder sb, bool pretty, int depth)
    {
        if (pretty) sb.Append('\n').Append(' ', depth * 4);
    }

    static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                    break;
            }
        sb.Append('"');
    }

    // ---- reading: fields named in the text are overwritten, others keep their values ----

    static void Fill(JsonElement e, object target)
    {
        if (e.ValueKind != JsonValueKind.Object) return;
        foreach (FieldInfo f in Serial.Fields(target.GetType()))
            if (e.TryGetProperty(f.Name, out JsonElement value) && !typeof(Object).IsAssignableFrom(f.FieldType))
                f.SetValue(target, Read(value, f.FieldType));
    }

    static object Read(JsonElement e, Type t)
    {
        if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
        if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
        if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
        if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        Type element = Serial.ElementType(t);
        if (element != null)
        {
            object[] items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(x => Read(x, element)).ToArray() : new object[0];
            IList list = t.IsArray ? Array.CreateInstance(element, items.Length) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Length; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
            return list;
        }
        object obj = New(t);
        Fill(e, obj);
        return obj;
    }
}
