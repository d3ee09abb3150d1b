// Stands in for DOTween's shortcut extensions (DOScale, DOMove, DOFade...).
// Plain: each reads its start value on its first tick and moves only the axis or channel it names,
// keeping the others as they are then (as DOTween's axis constraints and alpha-only fades do).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut goes through Float, Vec3 or a Tweener built directly, whose factory captures
    /// the start value when it is invoked and returns a setter of the progress k; s + (end - s) * k
    /// then gives the start at k = 0 and the end at k = 1.
    /// </summary>
    public static class ShortcutExtensions
    {
        static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
            => new Tweener(target, duration, () => { float s = get(); return k => set(s + (end - s) * k); });

        static Tweener Vec3(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
            => new Tweener(target, duration, () => { Vector3 s = get(); return k => set(s + (end - s) * k); });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => Vec3(t, duration, () => t.localScale, v => t.localScale = v, endValue);

        public static Tweener DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
            => Float(t, duration, () => t.localScale.x, x => { Vector3 v = t.localScale; v.x = x; t.localScale = v; }, endValue);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => Float(t, duration, () => t.localScale.y, y => { Vector3 v = t.localScale; v.y = y; t.localScale = v; }, endValue);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
            => Vec3(t, duration, () => t.position, v => t.position = v, endValue);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
            => Float(t, duration, () => t.position.y, y => { Vector3 v = t.position; v.y = y; t.position = v; }, endValue);

        public static Tweener DOMoveZ(this Transform t, float endValue, float duration)
            => Float(t, duration, () => t.position.z, z => { Vector3 v = t.position; v.z = z; t.position = v; }, endValue);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
            => Float(t, duration, () => t.localPosition.y, y => { Vector3 v = t.localPosition; v.y = y; t.localPosition = v; }, endValue);

        public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion endValue, float duration)
            => new Tweener(t, duration, () => { Quaternion s = t.localRotation; return k => t.localRotation = Quaternion.Slerp(s, endValue, k); });

        // Adds the rotation bit by bit, so it blends with other rotations of the same transform.
        public static Tweener DOBlendableLocalRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
            => new Tweener(t, duration, () =>
            {
                Vector3 done = Vector3.zero;
                // The mode argument is never read in this stub, whereas DOTween stores it in the
                // tween's rotation options.
                return k => { Vector3 now = byValue * k; t.localRotation = t.localRotation * Quaternion.Euler(now - done); done = now; };
            });

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
            => Float(t, duration, () => t.anchoredPosition.y, y => { Vector2 v = t.anchoredPosition; v.y = y; t.anchoredPosition = v; }, endValue);

        // Kills the playing tweens whose target is this object; returns how many.
        public static int DOKill(this Component target) => TweenManager.KillTarget(target);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
            => Float(g, duration, () => g.alpha, a => g.alpha = a, endValue);

        public static Tweener DOFade(this Image i, float endValue, float duration)
            => Float(i, duration, () => i.color.a, a => { Color c = i.color; c.a = a; i.color = c; }, endValue);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
            => Float(r, duration, () => r.color.a, a => { Color c = r.color; c.a = a; r.color = c; }, endValue);

        public static Tweener DOFillAmount(this Image i, float endValue, float duration)
            => Float(i, duration, () => i.fillAmount, f => i.fillAmount = f, Math.Max(0f, Math.Min(1f, endValue)));

        public static Tweener DOFieldOfView(this Camera c, float endValue, float duration)
            => Float(c, duration, () => c.fieldOfView, f => c.fieldOfView = f, endValue);
    }
}
