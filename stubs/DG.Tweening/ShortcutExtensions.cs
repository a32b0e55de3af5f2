// Stand-in for DOTween's DG.Tweening shortcuts (outside code): DOMove, DOScale, DOAnchorPos, DOFade as the game calls them; linear ease.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float k) { return a + (b - a) * k; }

        static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return new Tweener(target, duration, begin);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                Vector3 s = t.position;
                return k => t.position = new Vector3(L(s.x, endValue.x, k), L(s.y, endValue.y, k), L(s.z, endValue.z, k));
            });
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                Vector3 s = t.localScale;
                return k => t.localScale = new Vector3(L(s.x, endValue, k), L(s.y, endValue, k), L(s.z, endValue, k));
            });
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float s = t.localScale.x;
                return k => { Vector3 v = t.localScale; v.x = L(s, endValue, k); t.localScale = v; };
            });
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float s = t.localScale.y;
                return k => { Vector3 v = t.localScale; v.y = L(s, endValue, k); t.localScale = v; };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                Vector2 s = t.anchoredPosition;
                return k => t.anchoredPosition = new Vector2(L(s.x, endValue.x, k), L(s.y, endValue.y, k));
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float s = t.anchoredPosition.x;
                return k => { Vector2 v = t.anchoredPosition; v.x = L(s, endValue, k); t.anchoredPosition = v; };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return Make(t, duration, () =>
            {
                float s = t.anchoredPosition.y;
                return k => { Vector2 v = t.anchoredPosition; v.y = L(s, endValue, k); t.anchoredPosition = v; };
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float s = target.color.a;
                return k => { Color c = target.color; c.a = L(s, endValue, k); target.color = c; };
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float s = target.volume;
                return k => target.volume = L(s, endValue, k);
            });
        }
    }
}
