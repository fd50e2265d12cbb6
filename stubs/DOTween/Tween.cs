// Stand-in for DOTween's Tween: a running animation advanced once per frame over scaled game time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal TweenCallback onComplete;

        protected Tween()
        {
            if (!hooked)
            {
                hooked = true;
                Engine.FrameHooks += UpdateAll;
            }
            running.Add(this);
        }

        /// <summary>True when the target was destroyed: the tween then stops silently.</summary>
        internal abstract bool TargetGone { get; }

        /// <summary>Advances by dt seconds; returns true when the tween has reached its end.</summary>
        internal abstract bool Advance(float dt);

        static void UpdateAll()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in running.ToArray())
            {
                if (t.TargetGone)
                {
                    running.Remove(t);
                }
                else if (t.Advance(dt))
                {
                    running.Remove(t);
                    if (t.onComplete != null)
                    {
                        t.onComplete();
                    }
                }
            }
        }
    }
}
