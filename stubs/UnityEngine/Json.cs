// Stand-in for Unity's JSON serializer of public and [SerializeField] fields (UnityEngine.JsonUtility).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public static partial class JsonUtility
{
    public static string ToJson(object obj)
    {
        var sb = new StringBuilder();
        WriteObject(sb, obj);
        return sb.ToString();
    }

    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
        using JsonDocument doc = JsonDocument.Parse(json);
        Fill(doc.RootElement, objectToOverwrite);
    }

    internal static object New(Type t) => Activator.CreateInstance(t, true);

    // ---- writing, compact: strings, integers and lists of them ----

    static void WriteObject(StringBuilder sb, object obj)
    {
        sb.Append('{');
        bool any = false;
        foreach (FieldInfo f in Serial.Fields(obj.GetType()))
        {
            // Fields holding a UnityEngine.Object are left out of the text here, unlike Unity,
            // which writes such a reference as its instance ID.
            if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
            sb.Append(any ? "," : "");
            any = true;
            WriteString(sb, f.Name);
            sb.Append(':');
            WriteValue(sb, f.GetValue(obj), f.FieldType);
        }
        sb.Append('}');
    }

    static void WriteValue(StringBuilder sb, object v, Type t)
    {
        Type element = Serial.ElementType(t);
        // A bool comes out as True and a nested class or struct as its ToString text in this stub,
        // unlike Unity, which writes true and a nested object.
        if (t == typeof(string)) WriteString(sb, (string)v ?? "");
        else if (element == null) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
        else
        {
            var list = (IList)v;
            sb.Append('[');
            for (int i = 0; list != null && i < list.Count; i++)
            {
                sb.Append(i > 0 ? "," : "");
                WriteValue(sb, list[i], element);
            }
            sb.Append(']');
        }
    }

    static void WriteString(StringBuilder sb, string s) => sb.Append(JsonSerializer.Serialize(s));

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
        if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        Type element = Serial.ElementType(t);
        if (element != null)
        {
            object[] items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(x => Read(x, element)).ToArray() : new object[0];
            Array list = Array.CreateInstance(element, items.Length);
            Array.Copy(items, list, items.Length);
            return list;
        }
        object obj = New(t);
        Fill(e, obj);
        return obj;
    }
}
