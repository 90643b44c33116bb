using System.Collections.Generic;
using System.IO;
using LuaFramework;
using UnityEngine;

namespace FrameWork {
    /// <summary>
    /// A bundle loaded from Util.DataPath; asset is null when the file is missing.
    /// </summary>
    public class AssetBundleWrapper {
        public AssetBundle asset;
        /// <summary>
        /// How many panels use the bundle.
        /// </summary>
        public int refCount;
    }

    public class ABMgr {
        public static ABMgr ins = new ABMgr();

        /// <summary>
        /// The bundles' dependencies, once PanelManager.LoadManifest has loaded them.
        /// </summary>
        public AssetBundleManifest manifest;

        private Dictionary<string, AssetBundleWrapper> bundles = new Dictionary<string, AssetBundleWrapper>();

        /// <summary>
        /// Loads the bundle at path once and keeps it.
        /// </summary>
        public AssetBundleWrapper GetAB(string path) {
            AssetBundleWrapper wrapper;
            if (!bundles.TryGetValue(path, out wrapper)) {
                wrapper = new AssetBundleWrapper();
                string file = Util.DataPath + path;
                if (File.Exists(file)) {
                    wrapper.asset = AssetBundle.LoadFromFile(file);
                }
                bundles[path] = wrapper;
            }
            return wrapper;
        }

        /// <summary>
        /// One more panel uses the bundle at path.
        /// </summary>
        public void AddRef(string path) {
            GetAB(path).refCount++;
        }

        /// <summary>
        /// One panel less uses the bundle at path; when none does, it is unloaded and dropped, so
        /// the next GetAB loads the file again.
        /// </summary>
        public void Release(string path) {
            AssetBundleWrapper wrapper;
            if (!bundles.TryGetValue(path, out wrapper)) return;
            wrapper.refCount--;
            if (wrapper.refCount > 0) return;
            if (wrapper.asset != null) {
                wrapper.asset.Unload(false);
                wrapper.asset = null;
            }
            bundles.Remove(path);
        }
    }
}
