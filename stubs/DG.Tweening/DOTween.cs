/*
 * Stand-in for DOTween (DG.Tweening), which is outside code that can't be had here: the tweens the
 * game makes on transforms and canvas groups. A tween moves its target over its duration with the
 * simulated frames, ends exactly on its end value, then calls OnComplete once; a tween whose target
 * has been destroyed is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, InOutSine, OutQuad, InBack, OutBack, Flash }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action<float> apply;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Init ignores all its arguments and does nothing in this stub; in DOTween it sets up the
        /// tween engine and applies the recycling, safe-mode and log options it is given.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Moves every tween on by one frame; run by the engine's frame.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float t = tween.duration <= 0f ? 1f : Math.Min(tween.elapsed / tween.duration, 1f);
                tween.apply(t >= 1f ? 1f : Evaluate(tween.ease, t));
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                    try { tween.onComplete?.Invoke(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.OutQuad: case Ease.Unset: return 1f - (1f - t) * (1f - t);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                // Linear, Flash and every other ease not listed above fall back to a straight line
                // here, while in DOTween Flash gives a flashing curve.
                default: return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Move(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            Vector3 start = get();
            return DOTween.Add(target, duration, p => set(p >= 1f ? endValue : Vector3.LerpUnclamped(start, endValue, p)));
        }

        /// <summary>
        /// The snapping argument is ignored by every move in this stub; in DOTween, true rounds
        /// each value to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Move(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.position;
            return DOTween.Add(target, duration, Lerp(p.x, endValue, x => target.position = new Vector3(x, target.position.y, target.position.z)));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.position;
            return DOTween.Add(target, duration, Lerp(p.y, endValue, y => target.position = new Vector3(target.position.x, y, target.position.z)));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            return DOTween.Add(target, duration, Lerp(p.x, endValue, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Move(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Moves to the end value along numJumps arcs jumpPower high.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = target.localPosition;
            return DOTween.Add(target, duration, p =>
            {
                float arc = p * numJumps % 1f;
                Vector3 v = Vector3.LerpUnclamped(start, endValue, p);
                target.localPosition = p >= 1f ? endValue : new Vector3(v.x, v.y + jumpPower * 4f * arc * (1f - arc), v.z);
            });
        }

        /// <summary>Shakes around the current position, stronger at first, and ends where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The randomness argument is ignored here, and each frame picks a fresh random offset;
            // in DOTween it sets how far, up to 180 degrees, each shake direction may turn from
            // the one before.
            Vector3 start = target.position;
            return DOTween.Add(target, duration, p =>
            {
                float power = strength * (fadeOut ? 1f - p : 1f) * (float)Math.Sin(p * vibrato * Math.PI);
                target.position = p >= 1f ? start : new Vector3(start.x + power * UnityEngine.Random.Range(-1f, 1f), start.y + power * UnityEngine.Random.Range(-1f, 1f), start.z);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Add(target, duration, Lerp(target.alpha, endValue, a => target.alpha = a));

        private static Action<float> Lerp(float from, float to, Action<float> set) =>
            p => set(p >= 1f ? to : from + (to - from) * p);
    }
}
