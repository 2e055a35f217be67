// Replaces DOTween (DG.Tweening): a small tweening library written from the game's calls. Tweens are
// advanced every frame by Time.deltaTime from the Update of a hidden "[DOTween]" object (kept across
// scene loads), so the engine stand-in needs no hook for it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        OutQuad,
        InOutQuad,
        InExpo,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    /// <summary>
    /// A running animation. Its start values are read when it starts (its first update after the
    /// delay); it then plays its loops and calls OnComplete once after the last one.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased;
        internal bool relative;
        internal TweenCallback onComplete;
        internal bool playing = true;
        internal bool started;
        internal bool killed;
        double elapsed;
        float delayDone;

        /// <summary>Duration of all loops (infinite loops give Infinity); the callers include the loops.</summary>
        public float Duration(bool includeLoops = true)
        {
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        /// <summary>Reads the start values (and the duration of a speed-based tween).</summary>
        internal abstract void Startup();

        /// <summary>Shows the state at eased progress p (0..1) of loop number loopIndex.</summary>
        internal abstract void Apply(float p, int loopIndex);

        internal bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }

        internal void EnsureStarted()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
        }

        /// <summary>One frame of a tween that is not inside a sequence.</summary>
        internal void Advance(float dt)
        {
            if (killed)
            {
                return;
            }
            if (TargetGone())
            {
                killed = true;
                return;
            }
            if (!playing)
            {
                return;
            }
            if (delayDone < delay)
            {
                delayDone += dt;
                if (delayDone < delay)
                {
                    return;
                }
                dt = delayDone - delay;
            }
            EnsureStarted();
            elapsed += dt;
            if (loops >= 0 && elapsed >= (double)duration * loops)
            {
                Finish();
            }
            else
            {
                Render(elapsed);
            }
        }

        /// <summary>Shows the end state of the last loop, kills the tween and calls OnComplete.</summary>
        internal void Finish()
        {
            Render((double)duration * loops);
            killed = true;
            onComplete?.Invoke();
        }

        /// <summary>Shows the state at the given time (0 up to the full duration).</summary>
        internal void Render(double time)
        {
            int idx;
            float local;
            if (duration <= 0)
            {
                idx = loops < 0 ? 0 : loops - 1;
                local = 1;
            }
            else
            {
                idx = (int)Math.Floor(time / duration);
                if (loops >= 0 && idx >= loops)
                {
                    idx = loops - 1;
                }
                local = (float)((time - (double)idx * duration) / duration);
                local = local < 0 ? 0 : local > 1 ? 1 : local;
            }
            bool back = loopType == LoopType.Yoyo && idx % 2 == 1;
            Apply(Evaluate(ease, back ? 1 - local : local), idx);
        }

        internal static float Evaluate(Ease e, float p)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.InSine:
                    return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InOutSine:
                    return (float)(1 - Math.Cos(p * Math.PI)) / 2;
                case Ease.OutQuad:
                    return p * (2 - p);
                case Ease.InOutQuad:
                    return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
                case Ease.InExpo:
                    return p <= 0 ? 0 : (float)Math.Pow(2, 10 * p - 10);
                case Ease.OutBack:
                    float q = p - 1;
                    return 1 + (s + 1) * q * q * q + s * q * q;
                default:
                    return p;
            }
        }
    }

    /// <summary>A tween of one value (position, angles, scale, alpha...) from its start to an end.</summary>
    public class Tweener : Tween
    {
        internal Func<float> startup;
        internal Action<float, int> apply;

        internal override void Startup()
        {
            float size = startup();
            if (speedBased)
            {
                duration = size / duration;
            }
        }

        internal override void Apply(float p, int loopIndex)
        {
            apply(p, loopType == LoopType.Incremental ? loopIndex : 0);
        }
    }

    /// <summary>
    /// A timeline of tweens; the tweens placed in it are driven by the sequence only. (The game's
    /// sequence loops Yoyo: its timeline plays forth and back.)
    /// </summary>
    public class Sequence : Tween
    {
        class Slot
        {
            public float at;
            public Tween tween;
        }

        readonly List<Slot> slots = new List<Slot>();
        float lastAt;
        double shown;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastAt, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            int i = slots.Count;
            while (i > 0 && slots[i - 1].at > atPosition)
            {
                i--;
            }
            slots.Insert(i, new Slot { at = atPosition, tween = t });
            lastAt = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.Duration(true));
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float p, int loopIndex)
        {
            double time = p * (double)duration;
            double from = shown;
            shown = time;
            // Tweens whose span was crossed since the last frame are shown, in the order of travel.
            bool forward = time >= from;
            for (int k = 0; k < slots.Count; k++)
            {
                Slot s = slots[forward ? k : slots.Count - 1 - k];
                Tween t = s.tween;
                double start = s.at + t.delay;
                double end = start + t.Duration(true);
                if (start > Math.Max(from, time) || end < Math.Min(from, time) || t.TargetGone())
                {
                    continue;
                }
                t.EnsureStarted();
                double local = Math.Min(Math.Max(time - start, 0), t.Duration(true));
                t.Render(local);
            }
        }
    }

    /// <summary>Drives the tweens from its Update; lives on a hidden object kept across scenes.</summary>
    internal class DOTweenDriver : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenDriver driver;

        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureDriver();
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            // The setter's owner (e.g. the behaviour whose field it writes) stands as target, so the
            // tween ends with it.
            return TweenShortcuts.Vector(setter.Target as UnityEngine.Object, getter, setter, endValue, duration);
        }

        public static DG.Tweening.Sequence Sequence()
        {
            DG.Tweening.Sequence s = new DG.Tweening.Sequence();
            Add(s);
            return s;
        }

        /// <summary>Kills the tweens with this id (the callers never ask to complete them).</summary>
        public static void Kill(object id, bool complete = false)
        {
            KillWhere(t => t.id != null && t.id.Equals(id));
        }

        internal static void KillWhere(Predicate<Tween> match)
        {
            foreach (Tween t in tweens)
            {
                if (match(t))
                {
                    t.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void SetPlaying(object target, bool playing)
        {
            foreach (Tween t in tweens)
            {
                if (ReferenceEquals(t.target, target))
                {
                    t.playing = playing;
                }
            }
        }

        internal static void Add(Tween t)
        {
            EnsureDriver();
            tweens.Add(t);
        }

        static void EnsureDriver()
        {
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenDriver>();
            }
        }

        internal static void Tick(float dt)
        {
            // A snapshot: callbacks may start new tweens (they wait for the next frame) or kill others.
            foreach (Tween t in tweens.ToArray())
            {
                t.Advance(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>Settings, chained on any tween type.</summary>
    public static class TweenSettings
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1: infinite.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.relative = isRelative;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>The DO... shortcuts on transforms and images (the callers never ask for snapping).</summary>
    public static class TweenShortcuts
    {
        internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool shortestAngles = false)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            Vector3 a = Vector3.zero, b = Vector3.zero;
            t.startup = () =>
            {
                a = get();
                b = t.relative ? a + endValue : endValue;
                if (shortestAngles && !t.relative)
                {
                    // Each angle takes the shortest way to its end value.
                    for (int i = 0; i < 3; i++)
                    {
                        b[i] = a[i] + Repeat(endValue[i] - a[i] + 180f, 360f) - 180f;
                    }
                }
                return (b - a).magnitude;
            };
            t.apply = (p, inc) => set(a + (b - a) * (inc + p));
            DOTween.Add(t);
            return t;
        }

        static float Repeat(float v, float length)
        {
            return v - (float)Math.Floor(v / length) * length;
        }

        // One coordinate of a vector, tweened alone so that other tweens may drive the other ones.
        static Tweener Axis(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, int axis, float endValue, float duration)
        {
            return Vector(target, () => new Vector3(get()[axis], 0, 0), v =>
            {
                Vector3 c = get();
                c[axis] = v.x;
                set(c);
            }, new Vector3(endValue, 0, 0), duration);
        }

        // Tweens the Euler angles numerically: FastBeyond360 goes to the end value as given (past 360),
        // Fast takes the shortest way per axis.
        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            return Vector(target, () => local ? target.localEulerAngles : target.eulerAngles, v =>
            {
                if (local)
                {
                    target.localEulerAngles = v;
                }
                else
                {
                    target.eulerAngles = v;
                }
            }, endValue, duration, mode == RotateMode.Fast);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.position, v => target.position = v, 0, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.position, v => target.position = v, 1, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            Quaternion a = Quaternion.identity;
            t.startup = () =>
            {
                a = target.rotation;
                return Quaternion.Angle(a, endValue);
            };
            t.apply = (p, inc) => target.rotation = Quaternion.SlerpUnclamped(a, endValue, p);
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
        }

        /// <summary>Moves to endValue in numJumps arcs that rise jumpPower above the straight line.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            Vector3 a = Vector3.zero;
            t.startup = () =>
            {
                a = target.position;
                return (endValue - a).magnitude;
            };
            t.apply = (p, inc) =>
            {
                float phase = p * numJumps;
                float f = phase - (float)Math.Floor(phase);
                target.position = a + (endValue - a) * p + new Vector3(0, jumpPower * 4 * f * (1 - f), 0);
            };
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Vector(target, () => new Vector3(target.color.a, 0, 0), v =>
            {
                Color c = target.color;
                c.a = v.x;
                target.color = c;
            }, new Vector3(endValue, 0, 0), duration);
        }

        // The callers never complete the killed tweens.
        public static void DOKill(this Transform target, bool complete = false)
        {
            DOTween.KillWhere(t => ReferenceEquals(t.target, target));
        }

        public static void DOKill(this Image target)
        {
            DOTween.KillWhere(t => ReferenceEquals(t.target, target));
        }

        public static void DOPause(this Transform target)
        {
            DOTween.SetPlaying(target, false);
        }

        public static void DOPlay(this Transform target)
        {
            DOTween.SetPlaying(target, true);
        }
    }
}
