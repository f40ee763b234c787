// Stand-in for UnityEngine.ParticleSystem: play state and module settings are kept; no particles are simulated.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            private ParticleSystemCurveMode m_Mode;
            private float m_ConstantMin;
            private float m_ConstantMax;
            private float m_Multiplier;

            public MinMaxCurve(float constant)
            {
                m_Mode = ParticleSystemCurveMode.Constant;
                m_ConstantMin = constant;
                m_ConstantMax = constant;
                m_Multiplier = 1f;
            }

            public MinMaxCurve(float min, float max)
            {
                m_Mode = ParticleSystemCurveMode.TwoConstants;
                m_ConstantMin = min;
                m_ConstantMax = max;
                m_Multiplier = 1f;
            }

            public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; m_ConstantMin = value; } }
            public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
            public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
            public float curveMultiplier { get { return m_Multiplier; } set { m_Multiplier = value; } }

            public float Evaluate(float time) { return Evaluate(time, 1f); }
            public float Evaluate(float time, float lerpFactor)
            {
                if (m_Mode == ParticleSystemCurveMode.TwoConstants) return Mathf.Lerp(m_ConstantMin, m_ConstantMax, lerpFactor);
                return m_ConstantMax;
            }

            // The value a *Multiplier property reads and scales.
            internal float Scale
            {
                get { return m_Mode == ParticleSystemCurveMode.Constant || m_Mode == ParticleSystemCurveMode.TwoConstants ? m_ConstantMax : m_Multiplier; }
            }

            internal MinMaxCurve WithScale(float value)
            {
                MinMaxCurve c = this;
                if (m_Mode == ParticleSystemCurveMode.Constant)
                {
                    c.m_ConstantMin = value;
                    c.m_ConstantMax = value;
                }
                else if (m_Mode == ParticleSystemCurveMode.TwoConstants)
                {
                    float ratio = m_ConstantMax != 0f ? value / m_ConstantMax : 0f;
                    c.m_ConstantMin = m_ConstantMax != 0f ? m_ConstantMin * ratio : value;
                    c.m_ConstantMax = value;
                }
                else
                {
                    c.m_Multiplier = value;
                }
                return c;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            private ParticleSystemGradientMode m_Mode;
            private Color m_ColorMin;
            private Color m_ColorMax;

            public MinMaxGradient(Color color)
            {
                m_Mode = ParticleSystemGradientMode.Color;
                m_ColorMin = color;
                m_ColorMax = color;
            }

            public MinMaxGradient(Color min, Color max)
            {
                m_Mode = ParticleSystemGradientMode.TwoColors;
                m_ColorMin = min;
                m_ColorMax = max;
            }

            public ParticleSystemGradientMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public Color color { get { return m_ColorMax; } set { m_ColorMax = value; } }
            public Color colorMin { get { return m_ColorMin; } set { m_ColorMin = value; } }
            public Color colorMax { get { return m_ColorMax; } set { m_ColorMax = value; } }

            public Color Evaluate(float time) { return Evaluate(time, 1f); }
            public Color Evaluate(float time, float lerpFactor)
            {
                if (m_Mode == ParticleSystemGradientMode.TwoColors) return Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor);
                return m_ColorMax;
            }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
            public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
            public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
            public MinMaxCurve startDelay { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
            public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
            public float startLifetimeMultiplier
            {
                get { return m_System.m_StartLifetime.Scale; }
                set { m_System.m_StartLifetime = m_System.m_StartLifetime.WithScale(value); }
            }
            public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
            public float startSpeedMultiplier
            {
                get { return m_System.m_StartSpeed.Scale; }
                set { m_System.m_StartSpeed = m_System.m_StartSpeed.WithScale(value); }
            }
            public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
            public float startSizeMultiplier
            {
                get { return m_System.m_StartSize.Scale; }
                set { m_System.m_StartSize = m_System.m_StartSize.WithScale(value); }
            }
            public MinMaxCurve startRotation { get { return m_System.m_StartRotation; } set { m_System.m_StartRotation = value; } }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
            public MinMaxCurve gravityModifier { get { return m_System.m_GravityModifier; } set { m_System.m_GravityModifier = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
            public float rateOverTimeMultiplier
            {
                get { return m_System.m_RateOverTime.Scale; }
                set { m_System.m_RateOverTime = m_System.m_RateOverTime.WithScale(value); }
            }
            public MinMaxCurve rateOverDistance { get { return m_System.m_RateOverDistance; } set { m_System.m_RateOverDistance = value; } }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_ShapeEnabled; } set { m_System.m_ShapeEnabled = value; } }
            public float angle { get { return m_System.m_ShapeAngle; } set { m_System.m_ShapeAngle = value; } }
            public float radius { get { return m_System.m_ShapeRadius; } set { m_System.m_ShapeRadius = value; } }
            public float length { get { return m_System.m_ShapeLength; } set { m_System.m_ShapeLength = value; } }
            public float arc { get { return m_System.m_ShapeArc; } set { m_System.m_ShapeArc = value; } }
            public Vector3 position { get { return m_System.m_ShapePosition; } set { m_System.m_ShapePosition = value; } }
            public Vector3 rotation { get { return m_System.m_ShapeRotation; } set { m_System.m_ShapeRotation = value; } }
            public Vector3 scale { get { return m_System.m_ShapeScale; } set { m_System.m_ShapeScale = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem m_System;
            internal VelocityOverLifetimeModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_VelocityEnabled; } set { m_System.m_VelocityEnabled = value; } }
            public MinMaxCurve x { get { return m_System.m_VelocityX; } set { m_System.m_VelocityX = value; } }
            public MinMaxCurve y { get { return m_System.m_VelocityY; } set { m_System.m_VelocityY = value; } }
            public MinMaxCurve z { get { return m_System.m_VelocityZ; } set { m_System.m_VelocityZ = value; } }
            public float xMultiplier { get { return m_System.m_VelocityX.Scale; } set { m_System.m_VelocityX = m_System.m_VelocityX.WithScale(value); } }
            public float yMultiplier { get { return m_System.m_VelocityY.Scale; } set { m_System.m_VelocityY = m_System.m_VelocityY.WithScale(value); } }
            public float zMultiplier { get { return m_System.m_VelocityZ.Scale; } set { m_System.m_VelocityZ = m_System.m_VelocityZ.WithScale(value); } }
        }

        // Settings (Unity's defaults for a new system).
        private float m_Duration = 5f;
        private bool m_Loop = true;
        private bool m_PlayOnAwake = true;
        private int m_MaxParticles = 1000;
        private float m_SimulationSpeed = 1f;
        private MinMaxCurve m_StartDelay = 0f;
        private MinMaxCurve m_StartLifetime = 5f;
        private MinMaxCurve m_StartSpeed = 5f;
        private MinMaxCurve m_StartSize = 1f;
        private MinMaxCurve m_StartRotation = 0f;
        private MinMaxGradient m_StartColor = Color.white;
        private MinMaxCurve m_GravityModifier = 0f;
        private bool m_EmissionEnabled = true;
        private MinMaxCurve m_RateOverTime = 10f;
        private MinMaxCurve m_RateOverDistance = 0f;
        private bool m_ShapeEnabled = true;
        private float m_ShapeAngle = 25f;
        private float m_ShapeRadius = 1f;
        private float m_ShapeLength = 5f;
        private float m_ShapeArc = 360f;
        private Vector3 m_ShapePosition = Vector3.zero;
        private Vector3 m_ShapeRotation = Vector3.zero;
        private Vector3 m_ShapeScale = Vector3.one;
        private bool m_VelocityEnabled;
        private MinMaxCurve m_VelocityX = 0f;
        private MinMaxCurve m_VelocityY = 0f;
        private MinMaxCurve m_VelocityZ = 0f;

        // Play state.
        private bool m_Playing;
        private bool m_Paused;
        private float m_Time;
        private float m_PlayStartedAt;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }
        public bool isEmitting { get { return isPlaying && m_EmissionEnabled; } }

        // No particles are simulated, so none are alive.
        public int particleCount { get { return 0; } }

        // Seconds the system has played (paused time excluded), within one loop of its duration.
        public float time
        {
            get
            {
                float t = m_Time;
                if (isPlaying) t += (Time.time - m_PlayStartedAt) * m_SimulationSpeed;
                if (m_Loop && m_Duration > 0f) t = t % m_Duration;
                else if (t > m_Duration) t = m_Duration;
                return t;
            }
            set
            {
                m_Time = value;
                m_PlayStartedAt = Time.time;
            }
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps.m_Playing || ps.m_Paused)
                {
                    if (!ps.m_Paused) ps.m_Time = 0f;
                    ps.m_PlayStartedAt = Time.time;
                }
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
                ps.m_Time = 0f;
            }
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Playing && !ps.m_Paused) ps.m_Time += (Time.time - ps.m_PlayStartedAt) * ps.m_SimulationSpeed;
                ps.m_Paused = true;
            }
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }

        // Advances the system by t seconds and leaves it paused, as Unity does.
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (restart) ps.m_Time = 0f;
                else if (ps.m_Playing && !ps.m_Paused) ps.m_Time += (Time.time - ps.m_PlayStartedAt) * ps.m_SimulationSpeed;
                ps.m_Time += t;
                ps.m_Playing = true;
                ps.m_Paused = true;
            }
        }

        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
                if (ps.m_Playing && !ps.m_Paused && (ps.m_Loop || ps.time < ps.m_Duration)) return true;
            return false;
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
            return all.Length > 0 ? all : new[] { this };
        }
    }
}
