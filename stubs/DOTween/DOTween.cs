// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced on the Unity stand-in's frame loop; not Demigiant's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum LogBehaviour { ErrorsOnly }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        // Recycling, safe mode and logging have no effect here.
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        public static Sequence Sequence() => Add(new Sequence());
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => Add(new Tweener(null, duration, () => t => setter(startValue + (endValue - startValue) * t)));

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray()) if (t.active && !t.sequenced && Equals(t.target, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            UnityHost.OnUpdate -= Tick;
            UnityHost.OnUpdate += Tick;
            return t;
        }

        static void Tick()
        {
            foreach (var t in tweens.ToArray())
                if (t.active && !t.sequenced) t.Goto(t.position + Time.deltaTime);
            tweens.RemoveAll(t => !t.active || t.sequenced);
        }

        internal static float Evaluate(Ease ease, float t) => ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t);
    }

    public abstract class Tween
    {
        public object target;
        internal float duration, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, active = true, complete, started, sequenced;
        internal TweenCallback onComplete;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Moves the tween to a time, applies its value and raises its callbacks.
        internal void Goto(float to)
        {
            if (!active || complete) return;
            if (!started) { started = true; Startup(); }
            float full = FullDuration, from = position;
            position = Math.Min(to, full);
            float d = duration;
            if (d <= 0) Render(0, 0, 0, 0);
            else
            {
                int loopA = (int)(from / d), loopB = (int)(position / d);
                if (loops > 0 && position >= full) loopB = loops - 1;
                for (int l = loopA; l <= loopB; l++)
                    Render(l == loopA ? from - l * d : 0, l == loopB ? position - l * d : d, d, l);
            }
            if (position >= full)
            {
                complete = true;
                onComplete?.Invoke();
                if (autoKill && !sequenced) Kill();
            }
        }

        internal virtual void Startup() { }
        // Shows the tween between two local times of one loop.
        internal abstract void Render(float from, float to, float loopDuration, int loop);

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !this.complete && loops >= 0) { var k = autoKill; autoKill = false; Goto(FullDuration); autoKill = k; }
            active = false;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;
        internal Tweener(object target, float duration, Func<Action<float>> startup) { this.target = target; this.duration = duration; this.startup = startup; }
        internal override void Startup() => apply = startup();
        internal override void Render(float from, float to, float d, int loop)
        {
            float n = d <= 0 ? 1 : Mathf.Clamp01(to / d);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) n = 1 - n;
            apply?.Invoke(DOTween.Evaluate(ease, n));
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float lastStart;
        internal Sequence() { }

        Sequence Put(float at, Tween t, TweenCallback cb)
        {
            if (t != null) { t.sequenced = true; DOTween.tweens.Remove(t); }
            items.Add(new Item { at = at, tween = t, callback = cb });
            duration = Math.Max(duration, at + (t == null ? 0 : t.FullDuration));
            return this;
        }
        public Sequence Append(Tween t) { lastStart = duration; return Put(duration, t, null); }
        public Sequence Join(Tween t) => Put(lastStart, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Put(duration, null, callback);
        public Sequence AppendInterval(float interval) { lastStart = duration; duration += interval; return this; }

        internal override void Render(float from, float to, float d, int loop)
        {
            foreach (var it in items)
            {
                if (it.callback != null)
                {
                    if (it.at >= from && (it.at < to || to >= d && it.at <= to)) it.callback();
                    continue;
                }
                float local = to - it.at;
                if (local < 0 || to < it.at) continue;
                if (from == 0 && it.tween.position > 0) { it.tween.position = 0; it.tween.complete = false; }
                it.tween.Goto(Math.Min(local, it.tween.FullDuration));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        // Tweens play from their creation, so Play has nothing left to start.
        public static T Play<T>(this T t) where T : Tween => t;
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitUntil(() => !t.active || t.complete);
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(Component target, float duration, Func<Action<float>> startup, Ease? ease = null)
        {
            var t = new Tweener(target, duration, startup);
            if (ease.HasValue) t.ease = ease.Value;
            return DOTween.Add(t);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => Make(target, duration, () => { var s = target.localPosition; return n => target.localPosition = Vector3.LerpUnclamped(s, endValue, n); });
        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => Make(target, duration, () => { var s = target.localScale; return n => target.localScale = Vector3.LerpUnclamped(s, endValue * Vector3.one, n); });

        // Springs the scale out by punch and back, vibrato swings with amplitude fading to nothing; the swing below the start is scaled by elasticity.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Make(target, duration, () =>
            {
                var s = target.localScale;
                return n =>
                {
                    float w = Mathf.Sin(n * Mathf.PI * Math.Max(1, vibrato)) * (1 - n);
                    target.localScale = s + punch * (w < 0 ? w * Mathf.Clamp01(elasticity) : w);
                };
            }, Ease.Linear);

        // Shakes the scale by random offsets up to strength on each axis, vibrato times over the duration, fading out; it ends on the start scale.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
            => Make(target, duration, () =>
            {
                var s = target.localScale;
                var rnd = new System.Random(target.GetInstanceID());
                int steps = Math.Max(1, vibrato);
                var offs = new Vector3[steps];
                for (int i = 0; i < steps; i++) offs[i] = new Vector3((float)rnd.NextDouble() * 2 - 1, (float)rnd.NextDouble() * 2 - 1, (float)rnd.NextDouble() * 2 - 1) * strength;
                return n => target.localScale = n >= 1 ? s : s + offs[Math.Min(steps - 1, (int)(n * steps))] * (1 - n);
            }, Ease.Linear);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Make(target, duration, () => { var s = target.sizeDelta; return n => { var v = Vector2.LerpUnclamped(s, endValue, n); target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v; }; });

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => Make(target, duration, () => { float s = target.color.a; return n => { var c = target.color; c.a = s + (endValue - s) * n; target.color = c; }; });
    }
}
