using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        /// Loads the bundle at path once and keeps it; a wrapper that holds no bundle reads the file
        /// again once it is there.
        /// </summary>
        public AssetBundleWrapper GetAB(string path) {
            AssetBundleWrapper wrapper;
            if (!bundles.TryGetValue(path, out wrapper)) {
                wrapper = new AssetBundleWrapper();
                bundles[path] = wrapper;
            }
            string file = Util.DataPath + path;
            if (wrapper.asset == null && File.Exists(file)) {
                wrapper.asset = AssetBundle.LoadFromFile(file);
            }
            return wrapper;
        }

        /// <summary>
        /// One more panel uses the bundle at path and the dependencies the manifest names for it.
        /// </summary>
        public void AddRef(string path) {
            foreach (string counted in WithDependencies(path)) {
                GetAB(counted).refCount++;
            }
        }

        /// <summary>
        /// One panel less uses the bundle at path and its dependencies; a bundle that none uses is
        /// unloaded and dropped, so the next GetAB loads the file again.
        /// </summary>
        public void Release(string path) {
            foreach (string counted in WithDependencies(path)) {
                AssetBundleWrapper wrapper;
                if (!bundles.TryGetValue(counted, out wrapper)) continue;
                wrapper.refCount--;
                if (wrapper.refCount > 0) continue;
                if (wrapper.asset != null) {
                    wrapper.asset.Unload(false);
                    wrapper.asset = null;
                }
                bundles.Remove(counted);
            }
        }

        /// <summary>
        /// The dependencies the manifest names for the bundle at path, then path itself.
        /// </summary>
        public IEnumerable<string> WithDependencies(string path) {
            return manifest != null ? manifest.GetAllDependencies(path).Append(path) : new[] { path };
        }
    }
}
