// Stand-in for DOTween's core (DG.Tweening): the DOTween class, Tween, Tweener, Sequence, the
// callback delegates, LoopType, RotateMode and the hidden [DOTween] component whose Update advances
// the tweens by the engine stand-in's frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update();
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// This stub's RotateMode has only Fast and FastBeyond360; DOTween's also has WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Core.DOTweenComponent driver;

        /// <summary>
        /// This stub only grows one shared list's capacity to the sum; DOTween keeps separate
        /// capacities for tweeners and sequences.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) =>
            tweens.Capacity = Math.Max(tweens.Capacity, tweenersCapacity + sequencesCapacity);

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(Core.DOGetter<int> getter, Core.DOSetter<int> setter, int endValue, float duration) =>
            Tweener.Make(null, () => getter(), v => setter(v), endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * (double)f));

        /// <summary>
        /// This stub matches only a tween's target, by reference, and has no ids; DOTween's
        /// IsTweening also matches tweens by id and takes an optional flag to count only playing
        /// ones.
        /// </summary>
        public static bool IsTweening(object targetOrId)
        {
            foreach (var t in tweens) if (t.active && t.parent == null && ReferenceEquals(t.target, targetOrId)) return true;
            return false;
        }

        /// <summary>
        /// Here Kill is internal and compares targets by reference only; DOTween's public Kill also
        /// matches tweens by id.
        /// </summary>
        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && t.parent == null && ReferenceEquals(t.target, target)) { t.DoKill(complete); n++; }
            return n;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear(); // a destroyed driver (the engine host's reset) ends the tweens it ran
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<Core.DOTweenComponent>();
            }
            t.createdFrame = Time.frameCount;
            tweens.Add(t);
            return t;
        }

        // A tween runs from the first frame after the one it was made in, so that its duration is
        // the time from its creation to its end whatever the script order.
        internal static void Update()
        {
            int frame = Time.frameCount;
            for (int i = 0; i < tweens.Count; i++)
            {
                var t = tweens[i];
                if (!t.active || t.parent != null || t.createdFrame == frame) continue;
                try
                {
                    if (t.TargetGone()) t.DoKill(false);
                    else t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e) { Debug.LogException(e); t.DoKill(false); }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, overshoot = 1.70158f, seqPos, seqLast = float.NegativeInfinity;
        internal int loops = 1, createdFrame;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate, active = true, started, completed;
        internal Sequence parent;
        internal TweenCallback onComplete;
        float elapsed;

        internal virtual float Dur => duration;
        internal float Span => loops < 0 ? float.PositiveInfinity : delay + Dur * loops;
        internal virtual bool TargetGone() => target is Object o && o == null;
        internal abstract void Startup();
        internal abstract void Apply(int loop, float f);

        internal void Step(float dt)
        {
            elapsed += dt;
            float span = Span;
            if (span - elapsed < 1e-4f) elapsed = span; // frame times summed in floats fall a hair short
            Render(Math.Min(elapsed, span), false);
            if (active && elapsed >= span) { onComplete?.Invoke(); DoKill(false); }
        }

        // t: time since this tween began, its delay included; back: moving backwards (a sequence
        // rewinding or in a yoyo loop). The start value is read when the delay is over.
        internal void Render(float t, bool back)
        {
            float d = Dur, span = Span;
            if (!started)
            {
                if (t < delay || (t == delay && t < span)) return;
                started = true;
                Startup();
            }
            float p = Math.Max(0f, t - delay), x;
            int c = 0;
            if (d <= 0f) { x = (back ? t > delay : t >= delay) ? 1f : 0f; if (loops > 0) c = loops - 1; }
            else
            {
                c = (int)((p + 1e-4f) / d);
                if (loops >= 0 && c >= loops) { c = loops - 1; x = 1f; }
                else x = (p - c * d) / d;
            }
            if (loopType == LoopType.Yoyo && c % 2 == 1) x = 1f - x;
            Apply(c, x <= 0f ? 0f : x >= 1f ? 1f : EaseCurves.Evaluate(ease, x, overshoot));
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && loops >= 0)
            {
                Render(Span, false);
                onComplete?.Invoke();
            }
            active = false;
        }
    }

    public class Tweener : Tween
    {
        Action startup;
        Action<float> apply;

        internal override void Startup() => startup();
        internal override void Apply(int loop, float f) => apply(loopType == LoopType.Incremental ? f + loop : f);

        internal static Tweener Custom(object target, float duration, Action startup, Action<float> apply) =>
            DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, apply = apply });

        // f == 1 writes the end value itself, so a tween ends exactly where it was told to.
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return Custom(target, duration, () => start = get(), f => set(f == 1f ? end : lerp(start, end, f)));
        }

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration) =>
            Make(target, get, set, end, duration, L);

        internal static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float end, float duration) =>
            Float(target, () => get().a, a => { var c = get(); c.a = a; set(c); }, end, duration);

        internal static float L(float a, float b, float f) => a + (b - a) * f;
        internal static Vector2 V2(Vector2 a, Vector2 b, float f) => new Vector2(L(a.x, b.x, f), L(a.y, b.y, f));
        internal static Vector3 V3(Vector3 a, Vector3 b, float f) => new Vector3(L(a.x, b.x, f), L(a.y, b.y, f), L(a.z, b.z, f));
        internal static Color C(Color a, Color b, float f) => new Color(L(a.r, b.r, f), L(a.g, b.g, f), L(a.b, b.b, f), L(a.a, b.a, f));
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        internal float lastInsert;
        float lastTime;
        int lastLoop = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal override float Dur
        {
            get { float d = 0f; foreach (var c in children) d = Math.Max(d, c.seqPos + c.Span); return d; }
        }

        internal override bool TargetGone()
        {
            if (base.TargetGone()) return true;
            foreach (var c in children) if (c.TargetGone()) return true;
            return false;
        }

        internal Sequence Add(float at, Tween t)
        {
            t.parent = this;
            t.seqPos = lastInsert = at;
            children.Add(t);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(int loop, float f)
        {
            float d = Dur;
            if (lastLoop >= 0 && loop != lastLoop)
            {
                // Finish the loop that has ended; a Restart loop then rewinds to its start.
                RenderChildren(loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : d);
                if (loopType != LoopType.Yoyo) RenderChildren(-1f);
            }
            lastLoop = loop;
            RenderChildren(f * d);
        }

        void RenderChildren(float st)
        {
            bool back = st < lastTime;
            lastTime = st;
            for (int i = 0; i < children.Count; i++)
            {
                var c = children[back ? children.Count - 1 - i : i];
                float span = c.Span, raw = st - c.seqPos, prev = c.seqLast;
                if (Math.Abs(span - raw) < 1e-4f) raw = span;
                float t = Math.Min(raw, span);
                // Only a child whose span the play head enters or crosses is written.
                if (back ? prev < 0f || (raw >= span && prev >= span) : raw < 0f || prev >= span) continue;
                c.seqLast = t;
                c.Render(t, back);
                if (t < span) c.completed = false;
                else if (!c.completed) { c.completed = true; c.onComplete?.Invoke(); }
            }
        }
    }
}
