// Stand-in for UnityEngine.ParticleSystem: the module settings the game sets are kept; nothing is played or simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // A value the same over a particle's life (the only kind the game sets).
        public struct MinMaxCurve
        {
            private float value;

            /// <summary>
            /// The number is kept but cannot be read back, unlike Unity's MinMaxCurve, whose
            /// constant property returns it.
            /// </summary>
            public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve { value = value }; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float startLifetimeMultiplier { get { return system.startLifetime; } set { system.startLifetime = value; } }
            public float startSpeedMultiplier { get { return system.startSpeed; } set { system.startSpeed = value; } }
            public float startSizeMultiplier { get { return system.startSize; } set { system.startSize = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rateOverTime { get { return system.rateOverTime; } set { system.rateOverTime = value; } }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }

            public float angle { get { return system.shapeAngle; } set { system.shapeAngle = value; } }
            public float radius { get { return system.shapeRadius; } set { system.shapeRadius = value; } }
            public float length { get { return system.shapeLength; } set { system.shapeLength = value; } }
            public Vector3 scale { get { return system.shapeScale; } set { system.shapeScale = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem system;
            internal VelocityOverLifetimeModule(ParticleSystem system) { this.system = system; }

            public float zMultiplier { get { return system.velocityZ; } set { system.velocityZ = value; } }
        }

        private float startLifetime;
        private float startSpeed;
        private float startSize;
        private MinMaxCurve rateOverTime;
        private float shapeAngle;
        private float shapeRadius;
        private float shapeLength;
        private Vector3 shapeScale;
        private float velocityZ;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        /// <summary>
        /// Play, Stop, Pause and Clear do nothing here, where Unity starts, stops, pauses or clears
        /// emission, so no particle ever exists.
        /// </summary>
        public void Play() { }
        public void Play(bool withChildren) { }
        public void Stop() { }
        public void Stop(bool withChildren) { }
        public void Pause() { }
        public void Pause(bool withChildren) { }
        public void Clear() { }
    }
}
