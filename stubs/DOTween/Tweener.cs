// Stands in for DOTween's Tweener: a move along straight segments at an even speed, then a callback.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly Transform target;
        readonly Vector3[] points;
        readonly float duration;
        float elapsed;
        TweenCallback onComplete;

        // points[0] is where the target was when the tween was made.
        internal Tweener(Transform target, Vector3[] points, float duration)
        {
            this.target = target;
            this.points = points;
            this.duration = duration;
            TweenRunner.Add(this);
        }

        // The callback runs once, with the target at the last point.
        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // A tween whose target was destroyed ends without its callback.
        internal bool Dead => target == null;

        // Moves the target to where it is after deltaTime more seconds; true once it has arrived.
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            bool done = elapsed + 1e-4f >= duration; // a sum of frame times may fall short by a rounding
            target.position = done ? points[points.Length - 1] : At(elapsed / duration);
            return done;
        }

        internal void Complete()
        {
            if (onComplete != null) onComplete();
        }

        // The point at fraction t of the whole length of the path.
        Vector3 At(float t)
        {
            float total = 0;
            for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
            float left = total * t;
            for (int i = 1; i < points.Length; i++)
            {
                float length = Vector3.Distance(points[i - 1], points[i]);
                if (left <= length && length > 0) return Vector3.Lerp(points[i - 1], points[i], left / length);
                left -= length;
            }
            return points[points.Length - 1];
        }
    }

    // Runs the live tweens each frame from a scene object made on first use.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly System.Collections.Generic.List<Tweener> tweens = new System.Collections.Generic.List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            runner.tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Dead) tweens.Remove(tween);
                else if (tween.Advance(Time.deltaTime))
                {
                    tweens.Remove(tween);
                    tween.Complete();
                }
            }
        }
    }
}
