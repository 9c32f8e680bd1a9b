// Small working replacement for DOTween's tweens: each advances with the frames and ends exactly on its end value.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only two of DOTween's ease types are here; OutQuad is computed as t * (2 - t).
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        bool complete;
        internal Ease ease = Ease.OutQuad;
        internal Action onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public bool IsPlaying() => !complete;

        public void Complete()
        {
            if (!complete)
                Finish();
        }

        void Finish()
        {
            complete = true;
            apply(1f);
            onComplete?.Invoke();
        }

        // A tween whose target is destroyed stops where it is.
        internal static void Advance(float deltaTime)
        {
            foreach (var tween in running.ToList().Where(t => !t.complete))
            {
                float t = (tween.elapsed += deltaTime) / tween.duration;
                if (!tween.target)
                    tween.complete = true;
                else if (t >= 1f || tween.duration <= 0f)
                    Engine.Run(tween.Finish);
                else
                    Engine.Run(() => tween.apply(tween.ease == Ease.Linear ? t : t * (2f - t)));
            }
            running.RemoveAll(t => t.complete);
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration, apply) { }
    }

    public static class TweenShortcuts
    {
        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static Tweener DOFade(this AudioSource source, float endValue, float duration)
        {
            float from = source.volume;
            return new Tweener(source, duration, t => source.volume = Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this CanvasGroup group, float endValue, float duration)
        {
            float from = group.alpha;
            return new Tweener(group, duration, t => group.alpha = Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3 from = transform.localScale;
            return new Tweener(transform, duration, t => transform.localScale = t >= 1f ? endValue : from + (endValue - from) * t);
        }

        // Types the text out over the duration.
        public static Tweener DOText(this Text text, string endValue, float duration) =>
            new Tweener(text, duration, t => text.text = endValue.Substring(0, (int)(endValue.Length * t)));

        static float Lerp(float from, float to, float t) => t >= 1f ? to : from + (to - from) * t;
    }
}
