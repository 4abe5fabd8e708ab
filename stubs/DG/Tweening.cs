// Stand-in for DOTween (DG.Tweening): tweens that move values over game time. The engine's frame calls
// DOTween.Tick(Time.deltaTime); each live tween waits out its delay, captures its start value, then moves
// along its ease, loops, and is killed when done. Sequences place tweens on one timeline (Append/Join/
// AppendInterval). A tween whose target object was destroyed is killed silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public static class DOTween
    {
        // Time a tween may fall short of its end and still count as done (float sums of frame times).
        const float Epsilon = 1e-5f;

        // Live tweens that are not nested in a sequence, in creation order.
        static readonly List<Tween> tweens = new List<Tween>();

        public static int Kill(object targetOrId, bool complete = false)
        {
            int killed = 0;
            foreach (var t in tweens.ToArray())
            {
                // Only the target is matched here, unlike DOTween, whose Kill also matches a
                // tween's id.
                if (t.active && t.target != null && ReferenceEquals(t.target, targetOrId))
                {
                    Kill(t, complete);
                    killed++;
                }
            }
            return killed;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new ValueTweener(null, duration, () =>
            {
                float start = getter();
                return e => setter(Lerp(start, endValue, e));
            }));

        // Advances every live tween by deltaTime seconds of game time.
        public static void Tick(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active)
                    continue;
                if (IsDestroyed(t.target))
                {
                    Remove(t);
                    continue;
                }
                float dt = deltaTime;
                if (!t.delayComplete)
                {
                    t.elapsedDelay += dt;
                    if (t.elapsedDelay < t.delay)
                        continue;
                    t.delayComplete = true;
                    dt = t.elapsedDelay - t.delay;
                }
                float time = t.elapsed + dt;
                bool done = time >= t.FullDuration - Epsilon;
                t.Goto(done ? t.FullDuration : time);
                if (done && t.active)
                {
                    Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        // Kill of a nested tween is ignored (its sequence owns it); complete does nothing to endless loops.
        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active || t.parent != null)
                return;
            Remove(t);
            if (complete && t.loops >= 0)
            {
                t.Goto(t.FullDuration);
                t.onComplete?.Invoke();
            }
        }

        internal static void Insert(Sequence s, Tween t, float at)
        {
            tweens.Remove(t);
            at += t.delay;
            t.delay = 0f;
            t.delayComplete = true;
            if (t.loops < 0)
                t.loops = 1;
            t.parent = s;
            t.sequencedPosition = at;
            s.lastInsertTime = at;
            s.children.Add(t);
            s.duration = Math.Max(s.duration, at + t.FullDuration);
        }

        static void Remove(Tween t)
        {
            tweens.Remove(t);
            Deactivate(t);
        }

        static void Deactivate(Tween t)
        {
            t.active = false;
            if (t is Sequence s)
                foreach (var child in s.children)
                    Deactivate(child);
        }

        internal static bool IsDestroyed(object target) => target is UnityEngine.Object o && !o;

        internal static float Lerp(float a, float b, float e) => e == 1f ? b : a + (b - a) * e;
    }

    /// <summary>
    /// Holds only some of DOTween's eases, with no Linear among them. The numbers behind the names
    /// also differ from DOTween's, so a stored ease number does not carry over.
    /// </summary>
    public enum Ease
    {
        Unset,
        InQuad,
        InCubic,
        OutCubic,
        InQuart,
        OutQuart,
        OutSine,
        InOutSine,
        InBack,
        OutBack,
        InFlash,
    }

    /// <summary>
    /// DOTween's Incremental loop type is absent here; only Restart and Yoyo exist.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    /// <summary>
    /// DOTween's Fast, FastBeyond360 and WorldAxisAdd modes are absent here, and DORotate ignores
    /// its mode argument.
    /// </summary>
    public enum RotateMode
    {
        LocalAxisAdd,
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal float lastInsertTime;
        float lastPosition;

        internal override void Startup() { }

        // A sequence's own timeline is linear: its ease is not applied.
        internal override void GotoLoop(int loop, float position)
        {
            if (lastLoop >= 0 && loop != lastLoop)
            {
                Run(IsBackwards(lastLoop) ? 0f : duration);
                if (loopType == LoopType.Restart)
                    Run(0f);
            }
            lastLoop = loop;
            Run(IsBackwards(loop) ? duration - position : position);
        }

        // Moves the children to sequence time p: in order when going forward, in reverse order when going
        // back (a restarting loop rewinds the later tweens first). Children not reached yet stay unstarted;
        // a child whose time does not change is left alone.
        void Run(float p)
        {
            bool forward = p >= lastPosition;
            lastPosition = p;
            int n = children.Count;
            for (int k = 0; k < n; k++)
            {
                var child = children[forward ? k : n - 1 - k];
                float local;
                if (p >= child.sequencedPosition)
                    local = Math.Min(p - child.sequencedPosition, child.FullDuration);
                else if (child.started)
                    local = 0f;
                else
                    continue;
                if (child.started && local == child.elapsed)
                    continue;
                bool wasComplete = child.started && child.elapsed >= child.FullDuration;
                child.Goto(local);
                if (local >= child.FullDuration && !wasComplete)
                    child.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () =>
            {
                var start = target.position;
                return e => target.position = Lerp(start, endValue, e);
            });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () =>
            {
                var start = target.localPosition;
                return e => target.localPosition = Lerp(start, endValue, e);
            });

        // Only y moves; x and z stay whatever they are at each step.
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Make(target, duration, () =>
            {
                float start = target.localPosition.y;
                return e =>
                {
                    var v = target.localPosition;
                    v.y = DOTween.Lerp(start, endValue, e);
                    target.localPosition = v;
                };
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var end = new Vector3();
            end.x = end.y = end.z = endValue;
            return target.DOScale(end, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () =>
            {
                var start = target.localScale;
                return e => target.localScale = Lerp(start, endValue, e);
            });

        // LocalAxisAdd (the one mode the game uses): turns by endValue (euler degrees) about the transform's
        // own axes, from where it is.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            Make(target, duration, () =>
            {
                var start = target.localRotation;
                return e => target.localRotation = start * Quaternion.Euler(endValue.x * e, endValue.y * e, endValue.z * e);
            });

        // To the local rotation endValue (euler degrees), each axis the short way round.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            Make(target, duration, () =>
            {
                var start = target.localRotation.eulerAngles;
                var change = ShortWay(start, endValue);
                return e => target.localRotation = EulerStep(start, change, e);
            });

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Make(target, duration, () =>
            {
                float start = target.color.a;
                return e =>
                {
                    var c = target.color;
                    c.a = DOTween.Lerp(start, endValue, e);
                    target.color = c;
                };
            });

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            Make(target, duration, () =>
            {
                var start = target.color;
                return e => target.color = Lerp(start, endValue, e);
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Make(target, duration, () =>
            {
                float start = target.alpha;
                return e => target.alpha = DOTween.Lerp(start, endValue, e);
            });

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
            Make(target, duration, () =>
            {
                float start = target.GetFloat(property);
                return e => target.SetFloat(property, DOTween.Lerp(start, endValue, e));
            });

        internal static Tweener Make(object target, float duration, Func<Action<float>> startup) =>
            DOTween.Add(new ValueTweener(target, duration, startup));

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            var v = a;
            v.x = DOTween.Lerp(a.x, b.x, e);
            v.y = DOTween.Lerp(a.y, b.y, e);
            v.z = DOTween.Lerp(a.z, b.z, e);
            return v;
        }

        internal static Color Lerp(Color a, Color b, float e)
        {
            var c = a;
            c.r = DOTween.Lerp(a.r, b.r, e);
            c.g = DOTween.Lerp(a.g, b.g, e);
            c.b = DOTween.Lerp(a.b, b.b, e);
            c.a = DOTween.Lerp(a.a, b.a, e);
            return c;
        }

        static Vector3 ShortWay(Vector3 from, Vector3 to)
        {
            var d = to;
            d.x = ShortWay(to.x - from.x);
            d.y = ShortWay(to.y - from.y);
            d.z = ShortWay(to.z - from.z);
            return d;
        }

        static float ShortWay(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
                degrees -= 360f;
            else if (degrees < -180f)
                degrees += 360f;
            return degrees;
        }

        static Quaternion EulerStep(Vector3 start, Vector3 change, float e) =>
            Quaternion.Euler(start.x + change.x * e, start.y + change.y * e, start.z + change.z * e);
    }

    public static class ShortcutExtensionsUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            FadeGraphic(target, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            ColorGraphic(target, endValue, duration);

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            FadeGraphic(target, endValue, duration);

        public static Tweener DOColor(this Text target, Color endValue, float duration) =>
            ColorGraphic(target, endValue, duration);

        static Tweener FadeGraphic(Graphic target, float endValue, float duration) =>
            ShortcutExtensions.Make(target, duration, () =>
            {
                float start = target.color.a;
                return e =>
                {
                    var c = target.color;
                    c.a = DOTween.Lerp(start, endValue, e);
                    target.color = c;
                };
            });

        static Tweener ColorGraphic(Graphic target, Color endValue, float duration) =>
            ShortcutExtensions.Make(target, duration, () =>
            {
                var start = target.color;
                return e => target.color = ShortcutExtensions.Lerp(start, endValue, e);
            });
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.Unset;
        internal float delay;
        internal float elapsedDelay;
        internal bool delayComplete;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool started;
        internal float elapsed;
        internal int lastLoop = -1;
        internal Sequence parent;
        internal float sequencedPosition;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Moves the tween to `time` seconds past its delay (0..FullDuration). The first move captures the
        // start values and fires OnStart.
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            elapsed = time;
            int loop;
            float position;
            if (duration <= 0f)
            {
                loop = 0;
                position = 0f;
            }
            else if (loops >= 0 && time >= FullDuration)
            {
                loop = loops - 1;
                position = duration;
            }
            else
            {
                loop = (int)(time / duration);
                position = time - loop * duration;
            }
            GotoLoop(loop, position);
        }

        internal bool IsBackwards(int loop) => loopType == LoopType.Yoyo && loop % 2 == 1;

        internal abstract void Startup();

        internal abstract void GotoLoop(int loop, float position);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => DOTween.Kill(t, complete);

        /// <summary>
        /// With no pausing in this stub, any live tween counts as playing; in DOTween a paused
        /// tween answers false.
        /// </summary>
        public static bool IsPlaying(this Tween t) => t.active;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);

        // -1 loops for ever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Insert(s, t, s.duration);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            DOTween.Insert(s, t, s.lastInsertTime);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
    }

    public abstract class Tweener : Tween
    {
        // The eased share (0 at the start value, 1 at the end) for a share of the loop's time.
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            const float back = 1.70158f;
            float u = t - 1f;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return u * u * u + 1f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - u * u * u * u;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case Ease.InBack: return t * t * ((back + 1f) * t - back);
                case Ease.OutBack: return u * u * ((back + 1f) * u + back) + 1f;
                case Ease.InFlash:
                    // Three linear flashes (to the end, back, to the end again).
                    float s = t * 3f;
                    int step = (int)s;
                    return step % 2 == 0 ? s - step : 1f - (s - step);
                default: return 1f - u * u; // Unset: DOTween's default ease, OutQuad
            }
        }
    }

    // A tween of one value: startup captures the start value(s) and returns the step that sets the value
    // for an eased share.
    internal sealed class ValueTweener : Tweener
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal ValueTweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override void Startup()
        {
            if (!DOTween.IsDestroyed(target))
                apply = startup();
        }

        internal override void GotoLoop(int loop, float position)
        {
            if (apply == null || DOTween.IsDestroyed(target))
                return;
            float p = IsBackwards(loop) ? duration - position : position;
            apply(duration > 0f ? Evaluate(ease, p / duration) : 1f);
        }
    }
}
