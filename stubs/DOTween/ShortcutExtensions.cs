// Stands in for DOTween's transform shortcuts DOMove and DOPath (DG.Tweening.ShortcutExtensions) and
// its path kinds (DG.Tweening.PathType, DG.Tweening.PathMode).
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

        // Moves the world position from where it is through each point of path in turn. Only straight
        // segments (Linear) in all three axes (Full3D) exist here, so resolution, which sets how finely
        // curved paths are measured, changes nothing.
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
