// Stand-in for DOTween's Sequence: a group of joined tweens that calls OnComplete once when all have finished.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private List<Tween> tweens = new List<Tween>();
        private TweenCallback onComplete;

        internal Sequence()
        {
        }

        public Sequence Join(Tween t)
        {
            if (t != null)
            {
                tweens.Add(t);
            }
            return this;
        }

        public Sequence OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal override bool IsDone()
        {
            if (finished)
            {
                return true;
            }
            for (int i = 0; i < tweens.Count; i++)
            {
                if (!tweens[i].IsDone())
                {
                    return false;
                }
            }
            return true;
        }

        // Marks the sequence finished and calls its OnComplete (only the first time).
        internal void Complete()
        {
            if (finished)
            {
                return;
            }
            finished = true;
            if (onComplete == null)
            {
                return;
            }
            // Like DOTween's safe mode: a failing callback is logged and the other tweens go on.
            try
            {
                onComplete();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
