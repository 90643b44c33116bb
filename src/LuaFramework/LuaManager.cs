using System.IO;
using LuaInterface;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// Starts Lua: the lua/ bundles in bundle mode, then the Lua source folder; binds the wraps and runs Main.lua.
    /// </summary>
    public class LuaManager : Manager {
        private LuaState lua;
        private LuaLoader loader;

        void Awake() {
            loader = new LuaLoader();
            lua = new LuaState();
            lua.Start();
            LuaBinder.Bind(lua);
            if (AppConst.LuaBundleMode) {
                AddBundles();
            }
            lua.AddSearchPath(AppConst.FrameworkRoot + "/Lua");
        }

        /// <summary>
        /// Main.lua runs once the facade keeps this manager, so Util.CallMethod reaches Lua from Main.
        /// </summary>
        void Start() {
            DoFile("Main.lua");
            CallFunction("Main");
            GameManager.initialize = true;
        }

        private void AddBundles() {
            string dir = Util.DataPath + "lua/";
            if (!Directory.Exists(dir)) return;
            foreach (string file in Directory.GetFiles(dir)) {
                loader.AddBundle("lua/" + Path.GetFileName(file));
            }
        }

        public void DoFile(string filename) {
            lua.DoFile(filename);
        }

        /// <summary>
        /// Null when the function is not there.
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args) {
            LuaFunction func = lua.GetFunction(funcName);
            if (func == null) return null;
            return func.Call(args);
        }

        void OnDestroy() {
            lua.Dispose();
        }
    }
}
