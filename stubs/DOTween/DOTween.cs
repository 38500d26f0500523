// Stands in for DOTween (DG.Tweening): tweens advanced each frame on a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad, OutQuad
    }

    /// <summary>A running animation: plays for its duration, then is killed.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal float position;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;
        internal bool inSequence;

        /// <summary>Moves the tween to time pos (0..duration) and applies it.</summary>
        internal abstract void Goto(float pos);

        internal float Eased(float pos)
        {
            if (duration <= 0f)
            {
                return 1f;
            }
            return iTween.Evaluate(ToEaseType(ease), Math.Clamp(pos / duration, 0f, 1f));
        }

        /// <summary>Advances by dt seconds; true when the tween is over.</summary>
        internal bool Advance(float dt)
        {
            if (!active)
            {
                return true;
            }
            position = Math.Min(position + dt, duration);
            if (!Run(() => Goto(position)) || position >= duration)
            {
                TweenRunner.Kill(this);
                return true;
            }
            return false;
        }

        private static bool Run(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Engine.Report(e);
                return false;
            }
        }

        private static iTween.EaseType ToEaseType(Ease ease)
        {
            switch (ease)
            {
                case Ease.InQuad: return iTween.EaseType.easeInQuad;
                case Ease.OutQuad: return iTween.EaseType.easeOutQuad;
                default: return iTween.EaseType.linear;
            }
        }
    }

    /// <summary>A tween of one value: the setter gets the eased progress (0..1).</summary>
    public class Tweener : Tween
    {
        private readonly Action<float> setter;

        internal Tweener(Action<float> setter, float duration)
        {
            this.setter = setter;
            this.duration = duration;
        }

        internal override void Goto(float pos)
        {
            position = pos;
            setter(Eased(pos));
        }
    }

    /// <summary>Tweens placed on one timeline; its ease bends the whole timeline (Linear by default).</summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenRunner.Remove(t);
            t.inSequence = true;
            int index = children.FindLastIndex(c => c.Key <= atPosition) + 1;
            children.Insert(index, new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override void Goto(float pos)
        {
            position = pos;
            float time = Eased(pos) * duration;
            foreach (KeyValuePair<float, Tween> child in children)
            {
                Tween t = child.Value;
                if (time < child.Key || !t.active)
                {
                    continue;
                }
                t.Goto(Math.Min(time - child.Key, t.duration));
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenRunner.Add(s);
            return s;
        }

    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Jumps the transform to endValue in numJumps arcs of jumpPower height over duration.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            if (numJumps < 1)
            {
                numJumps = 1;
            }
            Vector3 start = target.position;
            Vector3 flat = start;
            float lift = 0f;
            Action apply = () =>
            {
                if (target == null)
                {
                    throw new InvalidOperationException("DOJump target was destroyed");
                }
                Vector3 p = flat + new Vector3(0f, lift, 0f);
                if (snapping)
                {
                    p = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
                }
                target.position = p;
            };
            Sequence s = DOTween.Sequence();
            Tweener move = new Tweener(e =>
            {
                flat = start + (endValue - start) * e;
                apply();
            }, duration).SetEase(Ease.Linear);
            s.Insert(0f, move);
            float half = duration / numJumps / 2f;
            for (int i = 0; i < numJumps; i++)
            {
                s.Insert(i * 2 * half, new Tweener(e =>
                {
                    lift = jumpPower * e;
                    apply();
                }, half).SetEase(Ease.OutQuad));
                s.Insert((i * 2 + 1) * half, new Tweener(e =>
                {
                    lift = jumpPower * (1f - e);
                    apply();
                }, half).SetEase(Ease.InQuad));
            }
            return s;
        }
    }

    /// <summary>The hidden object whose Update advances every playing tween by Time.deltaTime.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                if (!ReferenceEquals(instance, null))
                {
                    // The runner was destroyed (scene reset): its tweens went with it.
                    tweens.Clear();
                }
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Kill(Tween t)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.active = false;
            tweens.Remove(t);
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && !t.inSequence)
                {
                    t.Advance(dt);
                }
            }
        }
    }
}
