using System.IO;
using UnityEngine;

namespace LuaFramework {
    public class Util {
        /// <summary>
        /// The folder of downloaded data (asset bundles, lua/ bundles, Version.txt), ending in '/'.
        /// </summary>
        public static string DataPath {
            get {
                return Application.persistentDataPath + "/" + AppConst.AppName.ToLower() + "/";
            }
        }

        /// <summary>
        /// False, with an error logged, when the Lua sources the game starts from are not there.
        /// </summary>
        public static bool CheckEnvironment() {
            string mainFile = AppConst.FrameworkRoot + "/Lua/Main.lua";
            if (!File.Exists(mainFile)) {
                Debug.LogError("Lua sources not found: " + mainFile);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calls Lua's module.func and returns its results, or null when Lua or the function is not there.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args) {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaMgr == null) return null;
            return luaMgr.CallFunction(module + "." + func, args);
        }
    }
}
