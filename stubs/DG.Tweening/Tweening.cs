// Stand-in for the DOTween tweening library (DG.Tweening): real tweens, advanced once a frame by the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// The curve a tween follows. InOutQuad is computed; the others, Unset (the default) among them,
    /// run linearly.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InOutQuad
    }

    public enum LoopType
    {
        Restart,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>To the end rotation the short way (never more than 180 degrees an axis).</summary>
        Fast,
        /// <summary>Adds the angles about the object's own axes.</summary>
        LocalAxisAdd
    }

    /// <summary>
    /// A running tween of up to three numbers, handed to a setter: from the value at creation to the
    /// end value over its duration, eased, advanced by TweenRunner.Step. It ends when done, when
    /// killed, or when its target is destroyed.
    /// </summary>
    public sealed class Tweener
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool active = true;
        readonly Action<Vector3> setter;
        Vector3 start;
        Vector3 end;
        int completedLoops;
        float elapsed;

        internal Tweener(Vector3 start, Vector3 end, Action<Vector3> setter)
        {
            this.start = start;
            this.end = end;
            this.setter = setter;
        }

        /// <summary>Sets the value at progress p (0 = start, 1 = end of the current loop).</summary>
        internal void Apply(float p)
        {
            setter(start + (end - start) * p);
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
                Apply(1f);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    active = false;
                    return false;
                }
                elapsed -= duration;
                if (loopType == LoopType.Incremental)
                {
                    // The next loop starts where this one ended and moves by the same change again.
                    Vector3 change = end - start;
                    start = end;
                    end = end + change;
                }
            }
            float t = elapsed / duration;
            Apply(ease != Ease.InOutQuad ? t : (t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t)));
            return true;
        }
    }

    /// <summary>
    /// Keeps the running tweens; the frame loop calls Step once a frame.
    /// </summary>
    internal static class TweenRunner
    {
        static readonly List<Tweener> running = new List<Tweener>();

        /// <summary>
        /// Starts a tween of the target; one of duration 0 (or less) applies its end value at once and ends.
        /// </summary>
        internal static Tweener Start(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> setter)
        {
            Tweener tween = new Tweener(from, to, setter);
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
                    tween.active = false;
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
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// loops -1 repeats forever; Incremental adds the change again on every loop.
        /// </summary>
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Fast turns each axis to the end angle the short way. LocalAxisAdd turns by the given
        /// angles about the object's own axes, bit by bit (the same for the rotation and the local one).
        /// </summary>
        static Tweener RotationTween(Transform target, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            if (mode == RotateMode.LocalAxisAdd)
            {
                Vector3 applied = Vector3.zero;
                return TweenRunner.Start(target, Vector3.zero, endValue, duration, v =>
                {
                    target.localRotation = target.localRotation * Quaternion.Euler(v - applied);
                    applied = v;
                });
            }
            Vector3 from = local ? target.localEulerAngles : target.eulerAngles;
            Vector3 to = new Vector3(
                from.x + ShortestTurn(from.x, endValue.x),
                from.y + ShortestTurn(from.y, endValue.y),
                from.z + ShortestTurn(from.z, endValue.z));
            if (local)
            {
                return TweenRunner.Start(target, from, to, duration, v => target.localRotation = Quaternion.Euler(v));
            }
            return TweenRunner.Start(target, from, to, duration, v => target.rotation = Quaternion.Euler(v));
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
            Vector3 p = target.position;
            return TweenRunner.Start(target, p, new Vector3(endValue, p.y, p.z), duration, v =>
            {
                Vector3 now = target.position;
                now.x = v.x;
                target.position = now;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            Vector3 p = target.position;
            return TweenRunner.Start(target, p, new Vector3(p.x, endValue, p.z), duration, v =>
            {
                Vector3 now = target.position;
                now.y = v.y;
                target.position = now;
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
            return TweenRunner.Start(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return TweenRunner.Start(target, target.anchoredPosition, endValue, duration, v => target.anchoredPosition = new Vector2(v.x, v.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            Vector2 p = target.anchoredPosition;
            return TweenRunner.Start(target, p, new Vector2(p.x, endValue), duration, v =>
            {
                Vector2 now = target.anchoredPosition;
                now.y = v.y;
                target.anchoredPosition = now;
            });
        }

        /// <summary>
        /// Fades the image's alpha; the tween's target is the image.
        /// </summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return TweenRunner.Start(target, new Vector3(target.color.a, 0f, 0f), new Vector3(endValue, 0f, 0f), duration, v =>
            {
                Color c = target.color;
                c.a = v.x;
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
