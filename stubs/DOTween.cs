// Stand-in for the DOTween tweening library (DG.Tweening): scale and fade tweens that advance each frame on
// scaled time, or on unscaled time after SetUpdate(true), and call OnComplete once at their end.
// Not DOTween's code; written from the scripts' calls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InBack, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        internal float fDuration, fElapsed;
        internal bool bUnscaled;
        internal Ease eEase = Ease.Linear;
        internal TweenCallback onComplete;
        internal System.Action<float> Apply;

        internal float Eased(float t)
        {
            const float s = 1.70158f;
            switch (eEase)
            {
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return 1f + t * t * ((s + 1f) * t + s);
                default: return t;
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> LTweens = new List<Tween>();

        internal static Tweener To(float fDuration, System.Action<float> apply)
        {
            Tweener t = new Tweener { fDuration = fDuration, Apply = apply };
            LTweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween by one frame; callbacks may start or end others, so a copy is walked.</summary>
        internal static void Step()
        {
            foreach (Tween t in LTweens.ToArray())
            {
                t.fElapsed += t.bUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float f = t.fDuration <= 0f ? 1f : System.Math.Min(1f, t.fElapsed / t.fDuration);
                t.Apply(f >= 1f ? 1f : t.Eased(f));
                if (f >= 1f)
                {
                    LTweens.Remove(t);
                    if (t.onComplete != null) Engine.Call(() => t.onComplete());
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 vStart = target.localScale;
            return DOTween.To(duration, f => target.localScale = Vector3.Lerp(vStart, endValue, f));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float fStart = target.color.a;
            return DOTween.To(duration, f => target.color = new Color(target.color.r, target.color.g, target.color.b, fStart + (endValue - fStart) * f));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.eEase = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.bUnscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>A tween set up on an object in the editor; the scripts only pause it.</summary>
    public class DOTweenAnimation : Behaviour
    {
        public bool isPaused { get; private set; }
        public void DOPause() => isPaused = true;
    }
}
