// Stand-in for DOTween's Tween and Tweener: a Vector3 value animated linearly on the engine's frame loop.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        // Set when the tween has reached its end (or its target was destroyed).
        internal bool finished;

        internal abstract bool IsDone();
    }

    public class Tweener : Tween
    {
        private Transform target;
        private System.Func<Vector3> getter;
        private System.Action<Vector3> setter;
        private Vector3 startValue;
        private Vector3 endValue;
        private float duration;
        private float elapsed;

        internal Tweener(Transform target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool IsDone()
        {
            return finished;
        }

        // Called once when the tween starts: reads the start value.
        internal void Begin()
        {
            if (target == null)
            {
                finished = true;
                return;
            }
            startValue = getter();
        }

        // Advances the tween by one frame step.
        internal void Advance(float deltaTime)
        {
            if (finished)
            {
                return;
            }
            if (target == null)
            {
                finished = true;
                return;
            }
            elapsed += deltaTime;
            if (duration <= 0f || elapsed >= duration)
            {
                setter(endValue);
                finished = true;
                return;
            }
            setter(Vector3.Lerp(startValue, endValue, elapsed / duration));
        }
    }
}
