// Stands in for DOTween (DG.Tweening): DOTween.To/Sequence, DOVirtual.DelayedCall and the chained settings.
// Plain: only the members the game calls; a delayed call is, as in DOTween, a sequence of one interval
// whose callback runs at the end of each loop.
using System;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// Only the int overload exists in this stub; DOTween also has float, Vector3, Color and
        /// other overloads.
        /// </summary>
        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () => { int s = getter(); return k => setter((int)Math.Round(s + (endValue - s) * (double)k)); });
        }

        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence().AppendInterval(delay);
            s.onStepComplete = callback;
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        // true: unscaled time (runs while Time.timeScale is 0).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        // -1: forever (never completes).
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (!t.started) t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        // Kills the tween when the linked object is destroyed.
        public static T SetLink<T>(this T t, UnityEngine.GameObject gameObject) where T : Tween { t.link = gameObject; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
