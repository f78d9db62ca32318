// Stand-in for DOTween (DG.Tweening): tweens and sequences that advance with the Player's frames, ease, loop and call back.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct NoOptions { }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // A tween of one value read by getter and written by setter; the start value is read when the tween starts.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T2 endValue;
        internal Func<T1, T2, float, T1> lerp;
        T1 startValue;
        internal override void Startup() => startValue = getter();
        internal override void Render(float frac) => setter(lerp(startValue, endValue, DOTween.Evaluate(this, frac)));
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, InOutSine, OutQuad, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum AxisConstraint { None, X, Y, Z }
    public enum PathType { Linear }
    public enum PathMode { TopDown2D }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed; // elapsed: time since the tween began, its delay included
        internal int loops = 1, doneLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool active = true, playing = true, backwards, started, complete;
        internal Sequence parent;
        internal TweenCallback onStart, onComplete;

        internal abstract void Startup();
        internal abstract void Render(float frac);
        internal float Full => duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual float Span => delay + Full;

        // Puts the tween at time t (delay included), starting and completing it as it passes.
        internal void Goto(float t)
        {
            if (!active) return;
            elapsed = t;
            float local = t - delay, full = Full;
            if (!started) { if (local < 0) return; started = true; Startup(); onStart?.Invoke(); }
            bool done = local >= full;
            if (done && complete) return;
            int idx; float frac;
            if (done) { idx = Math.Max(loops, 1) - 1; frac = 1; }
            else { local = Math.Max(local, 0); idx = (int)(local / duration); frac = local / duration - idx; }
            if (loopType == LoopType.Yoyo && idx % 2 == 1) frac = 1 - frac;
            complete = done;
            Render(frac);
            if (done) { onComplete?.Invoke(); this.Kill(); }
        }

        public void Complete() { if (active && parent == null && loops >= 0 && !complete) Goto(Span); }
        public bool IsPlaying() => active && playing && !complete;

        internal void Restart(bool includeDelay = true)
        {
            complete = backwards = false; playing = true;
            Goto(includeDelay ? 0 : delay);
        }
    }

    public abstract class Tweener : Tween
    {
        internal AxisConstraint axis;
        internal bool snapping;
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float interval, bool join)> items = new List<(Tween, float, bool)>();
        float[] at = Array.Empty<float>();
        float last;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) => Add(t, 0, false);
        public Sequence Join(Tween t) => Add(t, 0, true);
        public Sequence AppendInterval(float interval) => Add(null, interval, false);

        Sequence Add(Tween t, float interval, bool join)
        {
            if (t != null) { DOTween.tweens.Remove(t); t.parent = this; }
            items.Add((t, interval, join));
            Layout();
            return this;
        }

        // Places each child after the previous one (Append) or with it (Join); the children's delays count.
        void Layout()
        {
            at = new float[items.Count];
            float end = 0, lastStart = 0;
            for (int i = 0; i < items.Count; i++)
            {
                var (t, interval, join) = items[i];
                at[i] = lastStart = join ? lastStart : end;
                end = Math.Max(end, at[i] + (t == null ? interval : t.Span));
            }
            duration = end;
        }

        internal override float Span { get { Layout(); return base.Span; } }
        internal override void Startup() => Layout();

        internal override void Render(float frac)
        {
            float t = DOTween.Evaluate(this, frac) * duration;
            var order = Enumerable.Range(0, items.Count);
            foreach (int i in t < last ? order.Reverse() : order) items[i].tween?.Goto(t - at[i]);
            last = t;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() => Host.OnFrame += Update;

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.playing) continue;
                if (t.target is UnityEngine.Object o && !o) { t.Kill(); continue; }
                try
                {
                    float e = t.elapsed + (t.backwards ? -dt : dt);
                    if (e <= 0 && t.backwards) { e = 0; t.playing = false; }
                    t.Goto(e);
                }
                catch (Exception ex) { Debug.LogException(ex); t.Kill(); }
            }
        }

        internal static float Evaluate(Tween t, float x)
        {
            // The curve is read at the tween's 0-1 progress as it is. DOTween scales that progress
            // by the time of the curve's last key, so the two give different values for a curve
            // that does not end at time 1.
            if (t.curve != null) return t.curve.Evaluate(x);
            switch (t.ease)
            {
                case Ease.Linear: return x;
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * x) - 1) / 2;
                case Ease.OutBack: { const float s = 1.70158f; float y = x - 1; return y * y * ((s + 1) * y + s) + 1; }
                default: return 1 - (1 - x) * (1 - x);
            }
        }

        internal static TweenerCore<T, T, O> Make<T, O>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) where O : struct
        {
            var tw = new TweenerCore<T, T, O> { getter = getter, setter = setter, endValue = endValue, duration = duration, lerp = lerp };
            tweens.Add(tw);
            return tw;
        }

        // Vector values honour the tween's snapping and axis constraint; other axes keep their current value.
        static Vector3 Fix(Tweener tw, Vector3 v, Func<Vector3> current)
        {
            if (tw.snapping) v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
            if (tw.axis == AxisConstraint.None) return v;
            var c = current();
            if (tw.axis == AxisConstraint.X) c.x = v.x; else if (tw.axis == AxisConstraint.Y) c.y = v.y; else c.z = v.z;
            return c;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make<float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make<int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)MathF.Round(a + (b - a) * t));

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            var tw = Make<Vector2, VectorOptions>(getter, setter, endValue, duration, null);
            tw.lerp = (a, b, t) => Fix(tw, a + (b - a) * t, () => getter());
            return tw;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var tw = Make<Vector3, VectorOptions>(getter, setter, endValue, duration, null);
            tw.lerp = (a, b, t) => Fix(tw, a + (b - a) * t, () => getter());
            return tw;
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make<Color, ColorOptions>(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));

        // Tweens only the alpha; the colour channels keep their current value.
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
            Make<Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration, (a, b, t) => { var c = getter(); c.a = a.a + (b.a - a.a) * t; return c; });

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        // Each call acts on the running tweens whose target is this object and returns how many there were.
        static int Each(object target, Action<Tween> act)
        {
            var list = tweens.Where(t => t.active && ReferenceEquals(t.target, target)).ToList();
            list.ForEach(act);
            return list.Count;
        }

        public static int Kill(object target, bool complete = false) => Each(target, t => t.Kill(complete));
        public static int Complete(object target) => Each(target, t => t.Complete());
        public static int Flip(object target) => Each(target, t => t.backwards = !t.backwards);
        public static int Goto(object target, float to, bool andPlay = false) => Each(target, t => { t.complete = false; t.Goto(t.delay + to); t.playing = andPlay; });
        public static int Pause(object target) => Each(target, t => t.playing = false);
        public static int Play(object target) => Each(target, t => t.playing = true);
        public static int PlayBackwards(object target) => Each(target, t => { t.backwards = true; t.playing = true; });
        public static int PlayForward(object target) => Each(target, t => { t.backwards = false; t.playing = true; });
        public static int Restart(object target, bool includeDelay = true) => Each(target, t => t.Restart(includeDelay));
        public static int Rewind(object target) => Each(target, t => { t.complete = false; t.Goto(0); t.playing = false; });
        public static int TogglePause(object target) => Each(target, t => t.playing = !t.playing);
    }

    public static class TweenExtensions
    {
        // As in DOTween, killing a null tween does nothing.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) t.Complete();
            if (!t.active) return;
            t.active = false;
            DOTween.tweens.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }

        public static TweenerCore<Vector3, Vector3, VectorOptions> SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, bool snapping) { t.snapping = snapping; return t; }
        public static TweenerCore<Vector3, Vector3, VectorOptions> SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            t.axis = axisConstraint; t.snapping = snapping; return t;
        }
    }
}
