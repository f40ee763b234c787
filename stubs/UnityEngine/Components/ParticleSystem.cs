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

        public struct MainModule
        {
            private readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }

            public float startLifetimeMultiplier
            {
                get { return m_System.m_StartLifetime.Scale; }
                set { m_System.m_StartLifetime = m_System.m_StartLifetime.WithScale(value); }
            }
            public float startSpeedMultiplier
            {
                get { return m_System.m_StartSpeed.Scale; }
                set { m_System.m_StartSpeed = m_System.m_StartSpeed.WithScale(value); }
            }
            public float startSizeMultiplier
            {
                get { return m_System.m_StartSize.Scale; }
                set { m_System.m_StartSize = m_System.m_StartSize.WithScale(value); }
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }

            public float angle { get { return m_System.m_ShapeAngle; } set { m_System.m_ShapeAngle = value; } }
            public float radius { get { return m_System.m_ShapeRadius; } set { m_System.m_ShapeRadius = value; } }
            public float length { get { return m_System.m_ShapeLength; } set { m_System.m_ShapeLength = value; } }
            public Vector3 scale { get { return m_System.m_ShapeScale; } set { m_System.m_ShapeScale = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem m_System;
            internal VelocityOverLifetimeModule(ParticleSystem system) { m_System = system; }

            public float zMultiplier { get { return m_System.m_VelocityZ.Scale; } set { m_System.m_VelocityZ = m_System.m_VelocityZ.WithScale(value); } }
        }

        private float m_SimulationSpeed = 1f;
        private MinMaxCurve m_StartLifetime = 5f;
        private MinMaxCurve m_StartSpeed = 5f;
        private MinMaxCurve m_StartSize = 1f;
        private MinMaxCurve m_RateOverTime = 10f;
        private float m_ShapeAngle = 25f;
        private float m_ShapeRadius = 1f;
        private float m_ShapeLength = 5f;
        private Vector3 m_ShapeScale = Vector3.one;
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

        private ParticleSystem[] Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
            return all.Length > 0 ? all : new[] { this };
        }
    }
}
