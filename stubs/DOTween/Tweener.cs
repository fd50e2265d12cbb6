// Stand-in for DOTween's Tweener: animates one Transform value from its start to its end over a duration.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Transform target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;

        /// <summary>apply receives the progress 0..1 and sets the target's value.</summary>
        internal Tweener(Transform target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
        }

        internal override bool TargetGone
        {
            get { return target == null; }
        }

        internal override bool Advance(float dt)
        {
            elapsed += dt;
            float p = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
            apply(p);
            return p >= 1f;
        }
    }
}
