// Stand-in for DOTween's extension classes (DG.Tweening): TweenSettingsExtensions, TweenExtensions,
// ShortcutExtensions and the UI and Sprite modules (DOTweenModuleUI, DOTweenModuleSprite).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t.SetEase(ease, 1.70158f);
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.Dur, t);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.lastInsert, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.DoKill(complete);
        // Tweens play from their creation and nothing pauses them, so a playing tween stays as it is.
        public static T Play<T>(this T t) where T : Tween => t;
        public static float Duration(this Tween t, bool includeLoops = true) =>
            !includeLoops ? t.Dur : t.loops < 0 ? float.PositiveInfinity : t.Dur * t.loops;
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Tweener.Make(target, () => target.position, v => target.position = v, endValue, duration, Tweener.V3);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Tweener.Float(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Tweener.V3);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Tweener.Float(target, () => target.localScale.y, y => { var s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        // Fast takes the shorter way round on each axis; FastBeyond360 runs the numbers as given.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = default, end = endValue;
            return Tweener.Custom(target, duration, () =>
            {
                start = target.localEulerAngles;
                if (mode == RotateMode.Fast) end = new Vector3(Near(start.x, end.x), Near(start.y, end.y), Near(start.z, end.z));
            }, f => target.localEulerAngles = f == 1f ? end : Tweener.V3(start, end, f));
        }

        static float Near(float a, float b)
        {
            float d = (b - a) % 360f;
            return a + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
        }

        // The scale swings out by punch and back with shrinking swings (elasticity scales the
        // swings below the start), ending at the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = default;
            int n = Math.Max(1, (int)Math.Round(vibrato * duration));
            return Tweener.Custom(target, duration, () => start = target.localScale, f =>
            {
                float w = f >= 1f ? 0f : (float)Math.Sin(Math.PI * n * f) * (1f - f);
                if (w < 0f) w *= elasticity;
                target.localScale = new Vector3(start.x + punch.x * w, start.y + punch.y * w, start.z + punch.z * w);
            });
        }

        public static Tweener DOColor(this Camera target, Color endValue, float duration) =>
            Tweener.Make(target, () => target.backgroundColor, c => target.backgroundColor = c, endValue, duration, Tweener.C);

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
            Tweener.Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Tweener.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            Tweener.Alpha(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            Tweener.Alpha(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Tweener.Make(target, () => target.color, c => target.color = c, endValue, duration, Tweener.C);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            Tweener.Float(target, () => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration);

        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration) =>
            Tweener.Make(target, () => target.normalizedPosition, v => target.normalizedPosition = v, endValue, duration, Tweener.V2);
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            Tweener.Make(target, () => target.color, c => target.color = c, endValue, duration, Tweener.C);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Tweener.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
    }
}
