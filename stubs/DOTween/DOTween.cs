// Stands in for DOTween (DG.Tweening): tweens advanced each frame on a hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running animation of one value: for its duration the setter gets the progress (0..1), then it is killed.</summary>
    public class Tween
    {
        private readonly Action<float> setter;
        private readonly float duration;
        private float position;
        internal bool active = true;

        internal Tween(Action<float> setter, float duration)
        {
            this.setter = setter;
            this.duration = duration;
            TweenRunner.Add(this);
        }

        /// <summary>Advances by dt seconds; an exception in the setter is reported and ends the tween.</summary>
        internal void Advance(float dt)
        {
            position = Math.Min(position + dt, duration);
            try
            {
                setter(duration <= 0f ? 1f : position / duration);
            }
            catch (Exception e)
            {
                Engine.Report(e);
                position = duration;
            }
            if (position >= duration)
            {
                TweenRunner.Kill(this);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Jumps the transform to endValue in numJumps arcs of jumpPower height over duration.</summary>
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = target.position;
            numJumps = Math.Max(numJumps, 1);
            return new Tween(e =>
            {
                if (target == null)
                {
                    throw new InvalidOperationException("DOJump target was destroyed");
                }
                // Each jump is a parabola: up in its first half, down in its second.
                float f = e * numJumps % 1f;
                target.position = start + (endValue - start) * e + new Vector3(0f, jumpPower * 4f * f * (1f - f), 0f);
            }, duration);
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
                if (t.active)
                {
                    t.Advance(dt);
                }
            }
        }
    }
}
