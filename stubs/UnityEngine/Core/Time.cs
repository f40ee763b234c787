// Stand-in for UnityEngine.Time: frame clock advanced by the host's frame step.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_SmoothDeltaTime;
        static float s_FixedTime, s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;
        static bool s_InFixedStep;
        static int s_FrameCount;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float smoothDeltaTime { get { return s_SmoothDeltaTime; } }
        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = Math.Max(value, 0.0001f); } }
        public static float timeSinceLevelLoad { get { return time - Engine.LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative");
                s_TimeScale = value;
            }
        }

        internal static void BeginFrame(float dt)
        {
            if (dt < 0f) dt = 0f;
            s_FrameCount++;
            // The stub does not cap dt, whereas Unity limits deltaTime to Time.maximumDeltaTime,
            // so one long host step gives a large deltaTime here.
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_SmoothDeltaTime = s_FrameCount == 1 ? s_DeltaTime : s_SmoothDeltaTime * 0.8f + s_DeltaTime * 0.2f;
        }

        // Starts the next fixed step if the fixed clock is behind the frame clock.
        internal static bool TakeFixedStep()
        {
            if (s_FixedTime + s_FixedDeltaTime > s_Time + 1e-5f) { s_InFixedStep = false; return false; }
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps() { s_InFixedStep = false; }
    }
}
