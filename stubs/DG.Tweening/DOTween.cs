// Stand-in for the DOTween tweening plug-in: tweens that move a value in a straight line to its end
// value, in the frames' scaled time, reaching it exactly at their duration. A tween reads its start
// value when it first runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        internal object target;
        internal double duration, elapsed;
        internal Func<Action<float>> begin;
        Action<float> apply;

        internal void Apply(float k) => (apply ??= begin())(k);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>begin reads the start value and gives what sets the value k of the way (0 to 1) to the end.</summary>
        internal static Tween Add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration) => Add(null, duration, () =>
        {
            float from = getter();
            return k => setter(from + (endValue - from) * k);
        });

        /// <summary>Puts every running tween of this target at its end at once.</summary>
        public static void Complete(object target, bool withCallbacks = false)
        {
            foreach (var t in tweens.FindAll(t => t.target == target)) t.Apply(1);
            tweens.RemoveAll(t => t.target == target);
        }

        internal static void Advance(double dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && !o) { tweens.Remove(t); continue; }
                t.elapsed += dt;
                bool done = t.elapsed >= t.duration - 1e-6;
                t.Apply(done ? 1 : (float)(t.elapsed / t.duration));
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tween SetTarget(this Tween tween, object target)
        {
            tween.target = target;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static float Lerp(float a, float b, float k) => a + (b - a) * k;

        public static void DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.Add(t, duration, () =>
        {
            var from = t.localScale;
            return k => t.localScale = from + (endValue - from) * k;
        });

        public static void DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Add(t, duration, () =>
        {
            float from = t.localPosition.x;
            return k => t.localPosition = new Vector3(Lerp(from, endValue, k), t.localPosition.y, t.localPosition.z);
        });

        public static void DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Add(t, duration, () =>
        {
            float from = t.localPosition.y;
            return k => t.localPosition = new Vector3(t.localPosition.x, Lerp(from, endValue, k), t.localPosition.z);
        });

        public static void DOColor(this Graphic g, Color endValue, float duration) => DOTween.Add(g, duration, () =>
        {
            var c = g.color;
            return k => g.color = new Color(Lerp(c.r, endValue.r, k), Lerp(c.g, endValue.g, k), Lerp(c.b, endValue.b, k), Lerp(c.a, endValue.a, k));
        });

        /// <summary>Random offsets of up to strength around the start, fading out if asked, ending back at the start.</summary>
        public static void DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) => DOTween.Add(t, duration, () =>
        {
            var start = t.localPosition;
            return k =>
            {
                float s = k >= 1 ? 0 : strength * (fadeOut ? 1 - k : 1);
                t.localPosition = start + new Vector3((float)(random.NextDouble() * 2 - 1), (float)(random.NextDouble() * 2 - 1), 0) * s;
            };
        });
    }
}
