// Stand-in for the DOTween tweening library (DG.Tweening): real tweens, advanced once a frame by the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// The curve a tween follows. Linear, Sine, Quad, Cubic, Quart and Quint are computed; the
    /// others run linearly. Unset means the default, OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>To the end rotation the short way (never more than 180 degrees an axis).</summary>
        Fast,
        /// <summary>To the end angles as given, even past 360 degrees.</summary>
        FastBeyond360,
        /// <summary>Adds the angles about the world axes.</summary>
        WorldAxisAdd,
        /// <summary>Adds the angles about the object's own axes.</summary>
        LocalAxisAdd
    }

    /// <summary>
    /// A running tween: from the value at creation to the end value over its duration, eased,
    /// advanced by TweenRunner.Step. It ends when done, when killed, or when its target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal int completedLoops;
        internal float elapsed;
        internal bool active = true;

        /// <summary>Sets the value at eased progress p (0 = start, 1 = end of the current loop).</summary>
        internal abstract void Apply(float p);

        /// <summary>Called between two loops, after the finished loop's end value was applied.</summary>
        internal virtual void OnLoop()
        {
        }

        internal bool Backward
        {
            get { return loopType == LoopType.Yoyo && completedLoops % 2 == 1; }
        }

        internal float Progress(float u)
        {
            return Easing.Evaluate(ease, Backward ? 1f - u : u);
        }

        /// <summary>Advances by dt; returns false once the tween has ended.</summary>
        internal bool Advance(float dt)
        {
            if (!active)
            {
                return false;
            }
            if (target == null)
            {
                active = false;
                return false;
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                Apply(Progress(1f));
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    active = false;
                    return false;
                }
                elapsed -= duration;
                OnLoop();
            }
            Apply(Progress(elapsed / duration));
            return true;
        }

        internal void Kill()
        {
            active = false;
        }
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// A tween of one value through a getter and setter.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly Func<T, T, T> subtract;
        T start;
        T end;

        public ValueTweener(T start, T end, Action<T> setter, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> subtract)
        {
            this.start = start;
            this.end = end;
            this.setter = setter;
            this.lerp = lerp;
            this.add = add;
            this.subtract = subtract;
        }

        internal override void Apply(float p)
        {
            setter(lerp(start, end, p));
        }

        internal override void OnLoop()
        {
            if (loopType == LoopType.Incremental)
            {
                // The next loop starts where this one ended and moves by the same change again.
                T change = subtract(end, start);
                start = end;
                end = add(end, change);
            }
        }
    }

    /// <summary>
    /// Adds angles to a rotation bit by bit, about the object's own axes or the world's.
    /// </summary>
    internal sealed class AxisAddTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3 change;
        readonly bool local;
        readonly bool localSpace;
        Quaternion loopStartRotation;
        Vector3 applied;

        public AxisAddTweener(Transform transform, Vector3 change, bool local, bool localSpace)
        {
            this.transform = transform;
            this.change = change;
            this.local = local;
            this.localSpace = localSpace;
            loopStartRotation = Rotation;
        }

        Quaternion Rotation
        {
            get { return local ? transform.localRotation : transform.rotation; }
            set
            {
                if (local)
                {
                    transform.localRotation = value;
                }
                else
                {
                    transform.rotation = value;
                }
            }
        }

        internal override void Apply(float p)
        {
            Vector3 step = change * p - applied;
            applied = change * p;
            Quaternion delta = Quaternion.Euler(step);
            Rotation = localSpace ? Rotation * delta : delta * Rotation;
        }

        internal override void OnLoop()
        {
            if (loopType == LoopType.Restart)
            {
                Rotation = loopStartRotation;
                applied = Vector3.zero;
            }
            else if (loopType == LoopType.Incremental)
            {
                loopStartRotation = Rotation;
                applied = Vector3.zero;
            }
        }
    }

    internal static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.Unset:
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                default: return t;
            }
        }

        static float In(float t, int power)
        {
            return (float)Math.Pow(t, power);
        }

        static float Out(float t, int power)
        {
            return 1f - (float)Math.Pow(1f - t, power);
        }

        static float InOut(float t, int power)
        {
            return t < 0.5f
                ? (float)Math.Pow(2f * t, power) / 2f
                : 1f - (float)Math.Pow(2f * (1f - t), power) / 2f;
        }
    }

    /// <summary>
    /// Keeps the running tweens; the frame loop calls Step once a frame.
    /// </summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// Starts a tween; one of duration 0 (or less) applies its end value at once and ends.
        /// </summary>
        internal static T Start<T>(T tween, UnityEngine.Object target, float duration) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            if (duration <= 0f)
            {
                tween.Apply(1f);
                tween.active = false;
                return tween;
            }
            running.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var tween in running.ToArray())
            {
                if (!tween.Advance(deltaTime))
                {
                    running.Remove(tween);
                }
            }
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int killed = 0;
            foreach (var tween in running)
            {
                if (tween.active && ReferenceEquals(tween.target, target))
                {
                    tween.Kill();
                    killed++;
                }
            }
            running.RemoveAll(t => !t.active);
            return killed;
        }

        internal static bool IsTweening(UnityEngine.Object target)
        {
            foreach (var tween in running)
            {
                if (tween.active && ReferenceEquals(tween.target, target) && tween.target != null)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// loops -1 repeats forever; Incremental adds the change again on every loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener FloatTween(UnityEngine.Object target, float from, float to, float duration, Action<float> setter)
        {
            return TweenRunner.Start(new ValueTweener<float>(from, to, setter, (a, b, p) => a + (b - a) * p, (a, b) => a + b, (a, b) => a - b), target, duration);
        }

        static Tweener Vector3Tween(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> setter)
        {
            return TweenRunner.Start(new ValueTweener<Vector3>(from, to, setter, (a, b, p) => a + (b - a) * p, (a, b) => a + b, (a, b) => a - b), target, duration);
        }

        static Tweener Vector2Tween(UnityEngine.Object target, Vector2 from, Vector2 to, float duration, Action<Vector2> setter)
        {
            return TweenRunner.Start(new ValueTweener<Vector2>(from, to, setter, (a, b, p) => a + (b - a) * p, (a, b) => a + b, (a, b) => a - b), target, duration);
        }

        /// <summary>
        /// An Euler-angle tween: Fast turns each axis the short way, FastBeyond360 goes to the
        /// angles as given.
        /// </summary>
        static Tweener RotationTween(Transform target, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
            {
                return TweenRunner.Start(new AxisAddTweener(target, endValue, local, mode == RotateMode.LocalAxisAdd), target, duration);
            }
            Vector3 from = local ? target.localEulerAngles : target.eulerAngles;
            Vector3 to = endValue;
            if (mode == RotateMode.Fast)
            {
                to = new Vector3(
                    from.x + ShortestTurn(from.x, endValue.x),
                    from.y + ShortestTurn(from.y, endValue.y),
                    from.z + ShortestTurn(from.z, endValue.z));
            }
            Action<Vector3> setter;
            if (local)
            {
                setter = v => target.localRotation = Quaternion.Euler(v);
            }
            else
            {
                setter = v => target.rotation = Quaternion.Euler(v);
            }
            return Vector3Tween(target, from, to, duration, setter);
        }

        /// <summary>
        /// The turn from one angle to another the short way, in (-180, 180].
        /// </summary>
        static float ShortestTurn(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d <= -180f)
            {
                d += 360f;
            }
            return d;
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, target.position.x, endValue, duration, v =>
            {
                Vector3 p = target.position;
                p.x = v;
                target.position = p;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, target.position.y, endValue, duration, v =>
            {
                Vector3 p = target.position;
                p.y = v;
                target.position = p;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotationTween(target, endValue, duration, mode, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotationTween(target, endValue, duration, mode, true);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Vector2Tween(target, target.anchoredPosition, endValue, duration, v => target.anchoredPosition = v);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return FloatTween(target, target.anchoredPosition.y, endValue, duration, v =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = v;
                target.anchoredPosition = p;
            });
        }

        /// <summary>
        /// Fades the image's alpha; the tween's target is the image.
        /// </summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FloatTween(target, target.color.a, endValue, duration, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            });
        }

        /// <summary>
        /// Ends the target's tweens where they are, without completing them. Returns how many.
        /// </summary>
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }

        /// <summary>
        /// True while the target has a running tween.
        /// </summary>
        public static bool IsTweening(this Component target)
        {
            return TweenRunner.IsTweening(target);
        }
    }
}
