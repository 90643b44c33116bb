// Stand-in for Unity's asset loading: AssetBundle (a zip archive), Resources and the asset kinds (UnityEngine.AssetBundle).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public partial class TextAsset : Object
{
    readonly byte[] data;
    internal TextAsset(byte[] data) { this.data = data; }
    public string text => AssetFormats.Utf8(data);
    public byte[] bytes => data;
}

public partial class ScriptableObject : Object
{
    public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
}

public partial class Font : Object
{
    public Font(string name) { this.name = name; }
}

public partial class Material : Object
{
    internal Material(string name) { this.name = name; }
}

// A bundle file is a zip archive with one entry per asset, named by its path.
public partial class AssetBundle : Object
{
    readonly Dictionary<string, byte[]> entries = new();
    readonly Dictionary<(string, Type), Object> cache = new();

    public static AssetBundle LoadFromFile(string path)
    {
        if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
        AssetBundle bundle = LoadFromMemory(File.ReadAllBytes(path));
        if (bundle != null) bundle.name = Path.GetFileName(path);
        return bundle;
    }

    public static AssetBundle LoadFromMemory(byte[] binary)
    {
        try
        {
            using var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read);
            var bundle = new AssetBundle();
            foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name.Length > 0)) // not the folders
            {
                using Stream s = e.Open();
                var ms = new MemoryStream();
                s.CopyTo(ms);
                bundle.entries[e.FullName] = ms.ToArray();
            }
            return bundle;
        }
        catch (InvalidDataException)
        {
            Debug.LogError("Failed to read data for the AssetBundle.");
            return null;
        }
    }

    public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
    // name is the full path or the file name, with or without extension, in any case.
    public Object LoadAsset(string name, Type type)
    {
        return entries.Keys.Where(p => AssetFormats.Matches(p, name)).Select(p => AssetFormats.Get(cache, p, () => entries[p], type))
            .FirstOrDefault(asset => asset != null);
    }

    public T[] LoadAllAssets<T>() where T : Object =>
        entries.Keys.ToArray().Select(p => AssetFormats.Get(cache, p, () => entries[p], typeof(T))).Where(a => a != null).Cast<T>().ToArray();

    // Loaded assets stay: the game unloads with false only.
    public void Unload(bool unloadAllLoadedObjects)
    {
        entries.Clear();
        cache.Clear();
        destroyed = true;
    }
}

// The same kinds of files as bundles, read from Application.dataPath + "/Resources/".
public static partial class Resources
{
    internal static readonly Dictionary<(string, Type), Object> cache = new();

    public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    public static Object Load(string path, Type systemTypeInstance)
    {
        string full = Path.Combine(Application.dataPath, "Resources", path);
        string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
        if (!Directory.Exists(dir)) return null;
        return Directory.GetFiles(dir).Order().Where(f => Path.GetFileNameWithoutExtension(f).Equals(file, StringComparison.OrdinalIgnoreCase))
            .Select(f => AssetFormats.Get(cache, f, () => File.ReadAllBytes(f), systemTypeInstance)).FirstOrDefault(asset => asset != null);
    }
}

// The asset kinds, by extension. ".prefab" is a JSON GameObject tree:
// {"name": "Panel", "active": true, "components": ["UnityEngine.UI.Image", "RadarChart"], "children": [ ... ]}
// with component types by full name from any loaded assembly ("active" may be left out).
static class AssetFormats
{
    static Type Natural(string path) => Path.GetExtension(path).ToLowerInvariant() switch
    {
        ".prefab" => typeof(GameObject), ".png" or ".jpg" or ".jpeg" => typeof(Texture2D), ".ttf" => typeof(Font),
        ".mat" => typeof(Material), ".wav" or ".ogg" or ".mp3" => typeof(AudioClip), ".asset" => typeof(ScriptableObject), _ => typeof(TextAsset),
    };

    // The type made for a request of `type` from a file whose natural type is `natural`, or null.
    static Type Made(Type natural, Type type) =>
        natural == typeof(ScriptableObject) ? (natural.IsAssignableFrom(type) && !type.IsAbstract ? type : null)
        : type.IsAssignableFrom(natural) || natural == typeof(GameObject) && typeof(Component).IsAssignableFrom(type) ? natural
        : natural == typeof(Texture2D) && type == typeof(Sprite) ? type : null;

    internal static bool Matches(string path, string name)
    {
        string noExt = Path.ChangeExtension(path, null);
        return new[] { path, noExt, Path.GetFileName(path), Path.GetFileName(noExt) }.Any(a => a.Equals(name, StringComparison.OrdinalIgnoreCase));
    }

    internal static string Utf8(byte[] data)
    {
        int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
        return Encoding.UTF8.GetString(data, skip, data.Length - skip);
    }

    // Loads once per path and made type; a component request gives that component of the prefab's root.
    internal static Object Get(Dictionary<(string, Type), Object> cache, string path, Func<byte[]> read, Type type)
    {
        Type made = Made(Natural(path), type);
        if (made == null) return null;
        if (!cache.TryGetValue((path, made), out Object asset) || asset == null)
            cache[(path, made)] = asset = Create(Path.GetFileNameWithoutExtension(path), read(), made);
        return made == typeof(GameObject) && typeof(Component).IsAssignableFrom(type) ? ((GameObject)asset).GetComponent(type) : asset;
    }

    static Object Create(string name, byte[] data, Type made)
    {
        if (made == typeof(GameObject))
        {
            using JsonDocument doc = JsonDocument.Parse(data);
            return Prefab(doc.RootElement);
        }
        if (made == typeof(Texture2D) || made == typeof(Sprite))
        {
            var tex = new Texture2D(2, 2, TextureFormat.RGBA32, false) { name = name };
            if (!tex.LoadImage(data)) return null;
            return made == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
        }
        Object asset = made == typeof(Font) ? new Font(name) : made == typeof(Material) ? new Material(name)
            : made == typeof(AudioClip) ? new AudioClip(name) : made == typeof(TextAsset) ? new TextAsset(data) : ScriptableObject.CreateInstance(made);
        if (asset is ScriptableObject) JsonUtility.FromJsonOverwrite(Utf8(data), asset);
        asset.name = name;
        return asset;
    }

    // A prefab asset is not in the scene: no messages run until it is instantiated.
    static GameObject Prefab(JsonElement e)
    {
        var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", false);
        if (e.TryGetProperty("active", out var active)) go.activeSelfField = active.GetBoolean();
        if (e.TryGetProperty("components", out var components))
            foreach (JsonElement c in components.EnumerateArray())
            {
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(c.GetString())).FirstOrDefault(x => x != null);
                if (t == null) Debug.LogWarning("The referenced script (" + c.GetString() + ") on " + go.name + " is missing!");
                else go.AddComponent(t);
            }
        if (e.TryGetProperty("children", out var children))
            foreach (JsonElement child in children.EnumerateArray())
                Prefab(child).transform.SetParent(go.transform, false);
        return go;
    }
}
