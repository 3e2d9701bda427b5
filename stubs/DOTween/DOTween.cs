// Stand-in for DOTween's entry points: DOTween.Sequence(), the Transform shortcuts and the frame-loop runner.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Static fields are reset by the host between runs, so everything is created lazily.
        private static bool hooked;
        private static List<Tween> active;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        // A tween starts at the next frame, like DOTween's: its start value is read then.
        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                Engine.onFrame += Step;
                hooked = true;
            }
            Engine.Post(() =>
            {
                Tweener tweener = t as Tweener;
                if (tweener != null)
                {
                    tweener.Begin();
                }
                if (active == null)
                {
                    active = new List<Tween>();
                }
                active.Add(t);
            });
        }

        private static void Step()
        {
            if (active == null || active.Count == 0)
            {
                return;
            }
            // Work on a copy: callbacks may start new tweens.
            List<Tween> current = new List<Tween>(active);
            float deltaTime = Time.deltaTime;

            for (int i = 0; i < current.Count; i++)
            {
                Tweener tweener = current[i] as Tweener;
                if (tweener != null)
                {
                    tweener.Advance(deltaTime);
                    if (tweener.finished)
                    {
                        active.Remove(tweener);
                    }
                }
            }

            for (int i = 0; i < current.Count; i++)
            {
                Sequence sequence = current[i] as Sequence;
                if (sequence != null && sequence.IsDone())
                {
                    active.Remove(sequence);
                    sequence.Complete();
                }
            }
        }
    }

    /// <summary>
    /// Both shortcuts move linearly in this stub; DOTween itself applies its default ease, OutQuad,
    /// unless the tween is given another.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
            DOTween.Add(t);
            return t;
        }
    }
}
