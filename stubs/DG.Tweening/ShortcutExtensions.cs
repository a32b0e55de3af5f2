// Stand-in for DOTween's DG.Tweening shortcuts (outside code): DOMove, DOScale, DOAnchorPos, DOFade as the game calls them; linear ease.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Progress turns into value in a straight line here, while DOTween by default shapes each
        /// tween with an OutQuad ease unless another ease is set.
        /// </summary>
        static float L(float a, float b, float k) { return a + (b - a) * k; }

        // One value from where it is when the tween first runs to endValue.
        static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return new Tweener(target, duration, () =>
            {
                float s = get();
                return k => set(L(s, endValue, k));
            });
        }

        static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 s = get();
                return k => set(new Vector3(L(s.x, endValue.x, k), L(s.y, endValue.y, k), L(s.z, endValue.z, k)));
            });
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.position, v => t.position = v, endValue);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue));
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.localScale.x, x => { Vector3 v = t.localScale; v.x = x; t.localScale = v; }, endValue);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return To(t, duration, () => t.localScale.y, y => { Vector3 v = t.localScale; v.y = y; t.localScale = v; }, endValue);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return To(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue);
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return To(t, duration, () => t.anchoredPosition.x, x => { Vector2 v = t.anchoredPosition; v.x = x; t.anchoredPosition = v; }, endValue);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return To(t, duration, () => t.anchoredPosition.y, y => { Vector2 v = t.anchoredPosition; v.y = y; t.anchoredPosition = v; }, endValue);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return To(target, duration, () => target.volume, v => target.volume = v, endValue);
        }
    }
}
