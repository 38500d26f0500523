// Stand-in for Unity's ParticleSystem: play state and the module values the game sets; no particles are drawn.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    [Serializable]
    public struct MinMaxCurve
    {
        public float constant;
        public float constantMin;
        public float constantMax;

        public MinMaxCurve(float constant)
        {
            this.constant = constant;
            constantMin = constant;
            constantMax = constant;
        }

        public MinMaxCurve(float min, float max)
        {
            constant = max;
            constantMin = min;
            constantMax = max;
        }

        public static implicit operator MinMaxCurve(float constant)
        {
            return new MinMaxCurve(constant);
        }
    }

    [Serializable]
    public struct MinMaxGradient
    {
        public Color color;
        public Color colorMin;
        public Color colorMax;

        public MinMaxGradient(Color color)
        {
            this.color = color;
            colorMin = color;
            colorMax = color;
        }

        public static implicit operator MinMaxGradient(Color color)
        {
            return new MinMaxGradient(color);
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        private Settings settings = new Settings();
        private bool playing;
        private bool paused;
        private float playStart;
        private int emitted;

        [Serializable]
        internal class Settings
        {
            public float duration = 5f;
            public bool loop = true;
            public bool playOnAwake = true;
            public MinMaxCurve startLifetime = 5f;
            public MinMaxCurve startSpeed = 5f;
            public MinMaxCurve startSize = 1f;
            public MinMaxGradient startColor = Color.white;
            public float simulationSpeed = 1f;
            public int maxParticles = 1000;
            public bool emissionEnabled = true;
            public MinMaxCurve rateOverTime = 10f;
        }

        public struct MainModule
        {
            internal ParticleSystem ps;

            public float duration
            {
                get { return ps.settings.duration; }
                set { ps.settings.duration = value; }
            }
            public bool loop
            {
                get { return ps.settings.loop; }
                set { ps.settings.loop = value; }
            }
            public bool playOnAwake
            {
                get { return ps.settings.playOnAwake; }
                set { ps.settings.playOnAwake = value; }
            }
            public MinMaxCurve startLifetime
            {
                get { return ps.settings.startLifetime; }
                set { ps.settings.startLifetime = value; }
            }
            public MinMaxCurve startSpeed
            {
                get { return ps.settings.startSpeed; }
                set { ps.settings.startSpeed = value; }
            }
            public MinMaxCurve startSize
            {
                get { return ps.settings.startSize; }
                set { ps.settings.startSize = value; }
            }
            public MinMaxGradient startColor
            {
                get { return ps.settings.startColor; }
                set { ps.settings.startColor = value; }
            }
            public float simulationSpeed
            {
                get { return ps.settings.simulationSpeed; }
                set { ps.settings.simulationSpeed = value; }
            }
            public int maxParticles
            {
                get { return ps.settings.maxParticles; }
                set { ps.settings.maxParticles = value; }
            }
        }

        public struct EmissionModule
        {
            internal ParticleSystem ps;

            public bool enabled
            {
                get { return ps.settings.emissionEnabled; }
                set { ps.settings.emissionEnabled = value; }
            }
            public MinMaxCurve rateOverTime
            {
                get { return ps.settings.rateOverTime; }
                set { ps.settings.rateOverTime = value; }
            }
        }

        public MainModule main
        {
            get
            {
                MainModule m = new MainModule();
                m.ps = this;
                return m;
            }
        }

        public EmissionModule emission
        {
            get
            {
                EmissionModule m = new EmissionModule();
                m.ps = this;
                return m;
            }
        }

        internal override void OnAttached()
        {
            if (settings.playOnAwake)
            {
                playing = true;
                playStart = Time.time;
            }
        }

        public float time
        {
            get { return playing ? (Time.time - playStart) * settings.simulationSpeed : 0f; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused)
                {
                    return false;
                }
                if (!settings.loop && time > settings.duration + settings.startLifetime.constant)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public bool isPaused
        {
            get { return paused; }
        }

        public bool isStopped
        {
            get { return !isPlaying && !paused; }
        }

        public bool isEmitting
        {
            get { return isPlaying && (settings.loop || time <= settings.duration); }
        }

        public int particleCount
        {
            get { return isPlaying ? Math.Max(emitted, 1) : emitted; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            if (!paused)
            {
                playStart = Time.time;
            }
            playing = true;
            paused = false;
            if (withChildren)
            {
                ForChildren(p => p.Play(false));
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            playing = false;
            paused = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
            {
                emitted = 0;
            }
            if (withChildren)
            {
                ForChildren(p => p.Stop(false, stopBehavior));
            }
        }

        public void Pause()
        {
            Pause(true);
        }

        public void Pause(bool withChildren)
        {
            if (playing)
            {
                paused = true;
            }
            if (withChildren)
            {
                ForChildren(p => p.Pause(false));
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            emitted = 0;
            if (withChildren)
            {
                ForChildren(p => p.Clear(false));
            }
        }

        public void Emit(int count)
        {
            emitted += count;
        }

        public void Simulate(float t)
        {
        }

        private void ForChildren(Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (!ReferenceEquals(p, this))
                {
                    action(p);
                }
            }
        }
    }
}
