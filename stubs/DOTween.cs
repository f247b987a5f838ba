// Stand-in for DOTween (DG.Tweening): a small working replacement with only the tweens the game calls.
// Easing is linear; each frame of the Unity stand-in moves the tweens on.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { InBack, InQuad, InOutBack, OutBack, OutQuint }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Moves a value from where it stands when it starts, after its delay, to its end value over its duration.
    /// One of length zero applies at once; one whose target is destroyed stops.
    /// </summary>
    public class Tween
    {
        readonly Component target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 end;
        Vector3 start;
        bool started;
        float elapsed;
        internal float delay, duration;
        int loops = 1;
        LoopType loopType;

        internal Tween(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            // A zero-length tween sets its end value at once, before any SetDelay or
            // Sequence.Append can act, whereas DOTween still waits out the delay before completing
            // it.
            if (duration <= 0) set(end);
            else DOTween.tweens.Add(this);
        }

        public Tween SetEase(Ease ease) => this;
        public Tween SetEase(AnimationCurve animCurve) => this;

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>-1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Moves the tween on; true once it has ended.</summary>
        internal bool Step(float deltaTime)
        {
            if (!target) return true;
            elapsed += deltaTime;
            if (elapsed < delay) return false;
            if (!started)
            {
                started = true;
                start = get();
            }
            float t = elapsed - delay;
            if (loops > 0 && t >= duration * loops)
            {
                set(end);
                return true;
            }
            int loop = (int)(t / duration);
            float f = t / duration - loop;
            set(Vector3.LerpUnclamped(start, end, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f));
            return false;
        }

        internal bool Targets(Component component) => ReferenceEquals(target, component);
    }

    /// <summary>Plays its tweens one after another.</summary>
    public class Sequence
    {
        /// <summary>
        /// Only shifts each appended tween's delay by the length so far. The tweens already run on
        /// their own, so unlike a DOTween sequence this one cannot be paused, killed or looped.
        /// </summary>
        float length;

        public Sequence Append(Tween tween)
        {
            tween.delay += length;
            length = tween.delay + tween.duration;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
                if (tweens.Contains(tween) && tween.Step(deltaTime)) tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; DOTween rounds to whole values when it is true.
        /// </summary>
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tween(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
            new Tween(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0), duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tween DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            new Tween(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y), new Vector3(0, endValue), duration);

        public static Tween DOFade(this Graphic target, float endValue, float duration) =>
            new Tween(target, () => new Vector3(target.color.a, 0), v => target.color = Faded(target.color, v.x), new Vector3(endValue, 0), duration);

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) =>
            new Tween(target, () => new Vector3(target.color.a, 0), v => target.color = Faded(target.color, v.x), new Vector3(endValue, 0), duration);

        /// <summary>Stops every tween of the target where it stands.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.tweens.RemoveAll(t => t.Targets(target));

        static Color Faded(Color c, float alpha) => new Color(c.r, c.g, c.b, alpha);
    }
}
