// Stands in for tolua's LuaFileUtils: where require, dofile and LuaState.DoFile read Lua files from.
// A module name "a.b" is the file "a/b.lua". With beZip the added asset bundles are searched first
// (the bundle "lua_a" named after the folder, as LuaLoader.AddBundle names them, then every bundle by
// the file's path), then the search paths.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface {
    public class LuaFileUtils {
        protected static LuaFileUtils instance;

        public static LuaFileUtils Instance {
            get {
                if (instance == null) instance = new LuaFileUtils();
                return instance;
            }
        }

        public bool beZip = false;

        readonly List<string> searchPaths = new List<string>();
        readonly List<KeyValuePair<string, AssetBundle>> bundles = new List<KeyValuePair<string, AssetBundle>>();

        public void AddSearchPath(string path) {
            searchPaths.Add(path);
        }

        public void AddSearchBundle(string name, AssetBundle bundle) {
            bundles.Add(new KeyValuePair<string, AssetBundle>(name, bundle));
        }

        /// <summary>The file's bytes, or null when it is found nowhere.</summary>
        public virtual byte[] ReadFile(string fileName) {
            string path = FilePath(fileName);
            if (beZip) {
                byte[] bytes = ReadBundle(path);
                if (bytes != null) return bytes;
            }
            if (Path.IsPathRooted(path) && File.Exists(path)) return File.ReadAllBytes(path);
            foreach (string dir in searchPaths) {
                string full = dir + "/" + path;
                if (File.Exists(full)) return File.ReadAllBytes(full);
            }
            return null;
        }

        /// <summary>"a.b" -> "a/b.lua"; a name ending in ".lua" stays as it is.</summary>
        internal static string FilePath(string fileName) {
            return fileName.EndsWith(".lua") ? fileName : fileName.Replace('.', '/') + ".lua";
        }

        byte[] ReadBundle(string path) {
            int slash = path.LastIndexOf('/');
            string file = path.Substring(slash + 1);
            string key = slash < 0 ? "lua" : "lua_" + path.Substring(0, slash).Replace('/', '_').ToLower();
            foreach (KeyValuePair<string, AssetBundle> b in bundles) {
                if (b.Key == key) {
                    byte[] bytes = LoadAsset(b.Value, file);
                    if (bytes != null) return bytes;
                }
            }
            foreach (KeyValuePair<string, AssetBundle> b in bundles) {
                byte[] bytes = LoadAsset(b.Value, path);
                if (bytes != null) return bytes;
            }
            return null;
        }

        // The bundle matches "a/b.lua" to the asset "a/b.lua.bytes" too.
        static byte[] LoadAsset(AssetBundle bundle, string name) {
            TextAsset text = bundle.LoadAsset<TextAsset>(name);
            return text != null ? text.bytes : null;
        }
    }
}
