/// <summary>
/// Adds no members of its own to Singleton&lt;GuideManager&gt;; LuaBinder registers its wrap.
/// </summary>
public class GuideManager : Singleton<GuideManager> {
}
