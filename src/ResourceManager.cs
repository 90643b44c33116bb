using UnityEngine;

/// <summary>
/// Loads assets by path from Resources (Application.dataPath + "/Resources/"); null when missing.
/// </summary>
public class ResourceManager : Singleton<ResourceManager> {
    public Sprite LoadSprite(string path) {
        return Resources.Load<Sprite>(path);
    }

    public Texture2D LoadTexture2D(string path) {
        return Resources.Load<Texture2D>(path);
    }

    public string LoadText(string path) {
        TextAsset text = Resources.Load<TextAsset>(path);
        return text != null ? text.text : null;
    }

    /// <summary>
    /// The prefab itself, not an instance of it.
    /// </summary>
    public GameObject LoadPrefab(string path) {
        return Resources.Load<GameObject>(path);
    }
}
