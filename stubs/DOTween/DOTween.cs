// Small working replacement for DOTween (no NuGet package serves it): tweens, sequences and the
// shortcuts the game calls, eased with the real curves and stepped by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutSine,
        InCirc,
        InCubic,
        OutCubic,
        InOutSine,
        OutBack
    }

    public enum RotateMode
    {
        WorldAxisAdd
    }

    public enum UpdateType
    {
        Normal
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale;
        internal bool killed;
        internal Action begin;
        internal Action<float> apply;
        private Action onUpdate;
        private Action onComplete;
        private int loops = 1;
        private int loopsDone;
        private float elapsed;
        private bool begun;

        public Tween OnUpdate(Action action)
        {
            onUpdate = action;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            ignoreTimeScale = isIndependentUpdate;
            return this;
        }

        /// <summary>
        /// updateType is ignored, and only Normal exists here; each tween moves with the frame
        /// step, as DOTween's Normal update does.
        /// </summary>
        public Tween SetUpdate(UpdateType updateType, bool isIndependentUpdate)
        {
            return SetUpdate(isIndependentUpdate);
        }

        /// <summary>-1 repeats for ever.</summary>
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        /// <summary>Puts the tween at time t of its loop; start values are taken the first time.</summary>
        internal virtual void Goto(float t)
        {
            if (!begun)
            {
                begun = true;
                begin?.Invoke();
            }
            float p = duration <= 0 ? 1 : Math.Min(1, t / duration);
            apply?.Invoke(Evaluate(ease, p));
            onUpdate?.Invoke();
        }

        internal virtual void Rewind()
        {
        }

        internal void Complete()
        {
            onComplete?.Invoke();
        }

        /// <summary>Moves the tween on by dt; false once it has completed.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            while (duration > 0 && elapsed >= duration && (loops == -1 || loopsDone + 1 < loops))
            {
                Goto(duration);
                elapsed -= duration;
                loopsDone++;
                Rewind();
            }
            Goto(elapsed);
            if (elapsed < duration)
            {
                return true;
            }
            Complete();
            return false;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return 1 - (1 - t) * (1 - t);
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InCirc:
                    return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutSine:
                    return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.OutBack:
                    return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
                default:
                    return t;
            }
        }
    }

    /// <summary>Tweens played one after another; the sequence owns them.</summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private readonly HashSet<Tween> finished = new HashSet<Tween>();

        public Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Goto(float t)
        {
            base.Goto(t);
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (t >= item.Key && !finished.Contains(item.Value))
                {
                    item.Value.Goto(Math.Min(t - item.Key, item.Value.duration));
                    if (t - item.Key >= item.Value.duration)
                    {
                        finished.Add(item.Value);
                        item.Value.Complete();
                    }
                }
            }
        }

        internal override void Rewind()
        {
            finished.Clear();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Add(null, duration, () => from = getter(), e => setter((int)Math.Round(from + (endValue - from) * e)));
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(null, duration, () => from = getter(), e => setter(from + (endValue - from) * e));
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        internal static Tween Add(object target, float duration, Action begin, Action<float> apply)
        {
            Tween t = new Tween { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        /// <summary>One frame: each tween moves on by scaled time, or unscaled if it ignores timeScale.</summary>
        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                // A tween whose object is gone, or that throws, is killed, as DOTween's safe mode does.
                if (t.killed || (t.target is UnityEngine.Object o && !o))
                {
                    t.killed = true;
                    continue;
                }
                try
                {
                    t.killed = !t.Advance(t.ignoreTimeScale ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogError(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return a + (b - a) * e;
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localScale, e => t.localScale = Lerp(from, endValue, e));
        }

        public static Tween DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(Vector3.one * endValue, duration);
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localPosition, e => t.localPosition = Lerp(from, endValue, e));
        }

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.position, e => t.position = Lerp(from, endValue, e));
        }

        /// <summary>
        /// Unlike DOTween, which turns the world rotation the short way round, this lerps local
        /// Euler angles, so going from 10 to 350 degrees turns through 340 degrees instead of 20.
        /// </summary>
        public static Tween DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localEulerAngles, e => t.localEulerAngles = Lerp(from, endValue, e));
        }

        /// <summary>
        /// mode is ignored and byValue is always added to the local Euler angles; DOTween uses mode
        /// to choose how the rotation is applied.
        /// </summary>
        public static Tween DOBlendableLocalRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode)
        {
            Vector3 done = Vector3.zero;
            return DOTween.Add(t, duration, null, e =>
            {
                t.localEulerAngles += byValue * e - done;
                done = byValue * e;
            });
        }

        /// <summary>Swings vibrato times around the start rotation, fading out, and ends where it began.</summary>
        public static Tween DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 from = Vector3.zero;
            // elasticity is ignored here; in DOTween it sets how far each swing goes back past the
            // start rotation.
            return DOTween.Add(t, duration, () => from = t.localEulerAngles,
                e => t.localEulerAngles = from + punch * ((float)Math.Sin(e * vibrato * Math.PI) * (1 - e)));
        }

        public static Tween DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(t, duration, () => from = t.anchoredPosition.x,
                e => t.anchoredPosition = new Vector2(from + (endValue - from) * e, t.anchoredPosition.y));
        }

        public static Tween DOFade(this Graphic g, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(g, duration, () => from = g.color.a, e =>
            {
                Color c = g.color;
                c.a = from + (endValue - from) * e;
                g.color = c;
            });
        }

        public static Tween DOFade(this CanvasGroup g, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(g, duration, () => from = g.alpha, e => g.alpha = from + (endValue - from) * e);
        }

        /// <summary>
        /// This returns nothing and only marks the tweens whose target is this component, which
        /// Step drops on its next frame; DOTween's DOKill returns how many tweens it killed and can
        /// complete them first.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.tweens.ForEach(t => t.killed |= ReferenceEquals(t.target, target));
        }
    }
}
