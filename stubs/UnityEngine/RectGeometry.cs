// Stand-in for Unity's Rect.center, RectTransform.rect and Mathf parts that a graphic's mesh uses.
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
