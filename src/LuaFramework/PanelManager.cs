using System;
using System.IO;
using FrameWork;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace LuaFramework {
    /// <summary>
    /// Panels and prefabs from the asset bundles under Util.DataPath. The asset path "ui/BagPanel" is
    /// the asset "BagPanel" of the bundle "ui/bagpanel.assetbundle"; a panel's type is its asset path.
    /// Bundles are kept by ABMgr.ins, so every PanelManager (Singleton or New from Lua) shares them.
    /// </summary>
    public class PanelManager : Singleton<PanelManager> {
        /// <summary>
        /// The name of the bundle that holds the manifest (Unity names it after the build folder).
        /// </summary>
        private const string ManifestBundle = AppConst.AssetDir;

        private Transform parent;

        /// <summary>
        /// The UI root: the scene object "Canvas"; null (the scene root) when there is none.
        /// </summary>
        private Transform Parent {
            get {
                if (parent == null) {
                    GameObject go = GameObject.Find("Canvas");
                    if (go != null) parent = go.transform;
                }
                return parent;
            }
        }

        public string GetABName(string assetPath) {
            return assetPath.ToLower() + AppConst.ExtName;
        }

        public string GetAssetName(string assetPath) {
            return Path.GetFileName(assetPath);
        }

        /// <summary>
        /// Loads the manifest that lists each bundle's dependencies, then calls back.
        /// </summary>
        public void LoadManifest(Action callback = null) {
            AssetBundle bundle = ABMgr.ins.GetAB(ManifestBundle).asset;
            if (bundle != null) {
                ABMgr.ins.manifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
            if (callback != null) callback();
        }

        /// <summary>
        /// patchUrl is the bundle's path under Util.DataPath.
        /// </summary>
        public void LoadAbToCache(string patchUrl) {
            LoadBundle(patchUrl);
        }

        public GameObject LoadPrefab(string assetPath, Transform parent = null) {
            GameObject prefab = LoadAsset(GetABName(assetPath), GetAssetName(assetPath));
            if (prefab == null) return null;
            return Object.Instantiate(prefab, parent);
        }

        /// <summary>
        /// The icon is the sprite Resources/ModuleIcons/&lt;gameMode&gt;/&lt;channel&gt;; false when there is none.
        /// </summary>
        public bool SetModuleIcon(Image image, string gameMode, string channel) {
            Sprite icon = Resources.Load<Sprite>("ModuleIcons/" + gameMode + "/" + channel);
            if (icon == null) return false;
            image.sprite = icon;
            return true;
        }

        /// <summary>
        /// The font is Resources/Fonts/&lt;language&gt;; false when there is none.
        /// </summary>
        public bool SetFont(Text text, string language) {
            Font font = Resources.Load<Font>("Fonts/" + language);
            if (font == null) return false;
            text.font = font;
            return true;
        }

        /// <summary>
        /// The object is named type before LuaBehaviour is added, so Lua's type.Awake and type.Start run.
        /// func gets the object when is_pass_to_lua, nothing otherwise; it is called once and released.
        /// </summary>
        public void CreatePanel(string type, LuaFunction func = null, Transform parent = null, bool is_pass_to_lua = true) {
            string abName = GetABName(type);
            GameObject prefab = LoadAsset(abName, GetAssetName(type));
            if (prefab == null) return;
            GameObject go = Object.Instantiate(prefab, parent != null ? parent : Parent);
            go.name = type;
            ABMgr.ins.AddRef(abName);
            LuaBehaviour behaviour = go.AddComponent<LuaBehaviour>();
            behaviour.rootAb = true;
            behaviour.pathName = abName;
            if (func != null) {
                if (is_pass_to_lua) {
                    func.Call(go);
                } else {
                    func.Call();
                }
                func.Dispose();
            }
        }

        /// <summary>
        /// Destroys the panel; its LuaBehaviour then runs Lua's OnDestroy and reports CutLuaRef.
        /// </summary>
        public void ClosePanel(string name) {
            GameObject go = GameObject.Find(name);
            if (go == null) return;
            Object.Destroy(go);
        }

        /// <summary>
        /// One panel less uses the bundle pathName; the bundle is released when none does.
        /// </summary>
        public void CutLuaRef(string pathName) {
            ABMgr.ins.Release(pathName);
        }

        /// <summary>
        /// Loads the bundle's dependencies named by the manifest, then the bundle.
        /// </summary>
        private AssetBundle LoadBundle(string abName) {
            foreach (string path in ABMgr.ins.WithDependencies(abName)) {
                ABMgr.ins.GetAB(path);
            }
            return ABMgr.ins.GetAB(abName).asset;
        }

        private GameObject LoadAsset(string abName, string assetName) {
            AssetBundle bundle = LoadBundle(abName);
            GameObject prefab = bundle != null ? bundle.LoadAsset<GameObject>(assetName) : null;
            if (prefab == null) {
                Debug.LogError("PanelManager: no prefab " + assetName + " in " + Util.DataPath + abName);
            }
            return prefab;
        }
    }
}
