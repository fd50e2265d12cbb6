// Stand-in for DOTween's ShortcutExtensions on Transform (the shortcuts the game calls).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // DOTween's default ease (OutQuad)
        static float Ease(float p)
        {
            return p * (2f - p);
        }

        static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * Ease(p);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // The start scale is read when the shortcut is called, whereas DOTween reads it when
            // the tween starts, so a change made in between is lost here.
            Vector3 from = target.localScale;
            return new Tweener(target, duration, p => target.localScale =
                new Vector3(Lerp(from.x, endValue.x, p), Lerp(from.y, endValue.y, p), Lerp(from.z, endValue.z, p)));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = target.localScale.x;
            return new Tweener(target, duration, p =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(Lerp(from, endValue, p), s.y, s.z);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = target.localScale.y;
            return new Tweener(target, duration, p =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, Lerp(from, endValue, p), s.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.y;
            return new Tweener(target, duration, p =>
            {
                Vector3 l = target.localPosition;
                float y = Lerp(from, endValue, p);
                target.localPosition = new Vector3(l.x, snapping ? MathF.Round(y) : y, l.z);
            });
        }

        /// <summary>
        /// Shakes the scale by punch, vibrato times over the duration, fading out and ending at the
        /// start scale; elasticity (0..1) scales the swing back past the start.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, p =>
            {
                // With vibrato 10 the sine makes 10 full swings as p goes 0..1; values below 1
                // count as 1.
                float wave = MathF.Sin(p * MathF.PI * 2f * Math.Max(1, vibrato));
                if (wave < 0)
                {
                    wave *= Math.Clamp(elasticity, 0f, 1f);
                }
                float k = p >= 1f ? 0f : wave * (1f - p);
                target.localScale = from + punch * k;
            });
        }
    }
}
