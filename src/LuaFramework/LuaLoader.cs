/*
 * Custom ToLua file loader. The constructor installs itself as the static loader instance and
 * reads from bundles when AppConst.LuaBundleMode is set. AddBundle loads a bundle from the data
 * path and registers it under a normalised name, and file reads go to the base loader.
 */
using System.IO;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// 辅助lua，加入bundle加载方式
    /// </summary>
    public class LuaLoader : LuaInterface.LuaFileUtils {
        public LuaLoader() {
            instance = this;
            beZip = AppConst.LuaBundleMode;
        }

        /// <summary>
        /// 添加打入lua.unity3d里的lua文件
        /// 主要用于加载了AssetsBundle,然后加载AssetsBundle里的Lua代码时需要特殊处理
        /// </summary>
        /// <param name="bundleName"></param>
        public void AddBundle(string bundleName) {
            // The file name is lowercased before the disk lookup. A missing file or a bundle that
            // fails to load is silently skipped.
            string url = Util.DataPath + bundleName.ToLower();
            if (File.Exists(url)) {
                byte[] stream = File.ReadAllBytes(url);
                AssetBundle bundle = AssetBundle.LoadFromMemory(stream);
                if (bundle != null) {
                    // For example, "lua/Lua_Logic.unity3d" becomes "Lua_Logic", and after
                    // lowercasing and stripping ExtName it is registered as "lua_logic".
                    bundleName = bundleName.Replace("lua/", string.Empty).Replace(".unity3d", string.Empty);
                    AddSearchBundle(bundleName.ToLower().Replace(AppConst.ExtName, string.Empty), bundle);
                }
            }
        }

        /// <summary>
        /// 取得文件
        /// 和require加载lua后缀有关系,而toLua.lua里的package.preload["bundlemanager"]方式调用没有关系
        /// 当加载lua的是请求lua后缀时，通过这个接口取得文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override byte[] ReadFile(string fileName) {
            return base.ReadFile(fileName);
        }
    }
}
