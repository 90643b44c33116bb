// Stand-in for the parts of Unity's Rect, RectTransform and Mathf that a graphic uses to lay out its mesh
// (UnityEngine.RectTransform.rect and friends).
namespace UnityEngine
{
    public partial struct Rect
    {
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
    }

    public sealed partial class RectTransform
    {
        // The pivot sits in the middle and the anchors together, so the rect is sizeDelta around the pivot.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public static partial class Mathf
    {
        public const float Deg2Rad = PI / 180f;
        public static float Min(float a, float b) => a < b ? a : b;
    }
}
