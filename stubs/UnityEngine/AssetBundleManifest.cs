// Stand-in for Unity's AssetBundleManifest (UnityEngine.AssetBundleManifest). An ".asset" JSON fills it:
// {"bundles": [{"name": "bagpanel.assetbundle", "dependencies": ["common.assetbundle"]}]}.
using System;

namespace UnityEngine
{
    public partial class AssetBundleManifest : ScriptableObject
    {
        [Serializable]
        class Entry
        {
            public string name;
            public string[] dependencies;
        }

        [SerializeField] Entry[] bundles;

        public string[] GetAllDependencies(string assetBundleName)
        {
            if (bundles != null)
                foreach (Entry e in bundles)
                    if (e.name == assetBundleName) return e.dependencies ?? new string[0];
            return new string[0];
        }
    }
}
