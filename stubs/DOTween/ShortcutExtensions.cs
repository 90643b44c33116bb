// Stands in for DOTween's DOMove and DOPath (DG.Tweening.ShortcutExtensions), PathType and PathMode.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves the world position from where it is to endValue.
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, new[] { target.position, endValue }, duration);
        }

        // Through each point in turn; only straight segments exist, so resolution is unused.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            var points = new Vector3[path.Length + 1];
            points[0] = target.position;
            path.CopyTo(points, 1);
            return new Tweener(target, points, duration);
        }
    }

    public enum PathType
    {
        Linear,
    }

    public enum PathMode
    {
        Full3D,
    }
}
