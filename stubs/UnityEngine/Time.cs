// Stand-in for UnityEngine.Time (Unity engine): frame time advanced by the host, scaled by timeScale, with 0.02 s fixed steps.
namespace UnityEngine
{
    public static class Time
    {
        const float FixedStep = 0.02f;

        static double s_time;
        static double s_unscaledTime;
        static double s_fixedTime;
        static float s_deltaTime;
        static float s_timeScale = 1f;
        static int s_frameCount;
        static bool s_inFixedStep;

        public static float deltaTime
        {
            get { return s_inFixedStep ? FixedStep : s_deltaTime; }
        }

        public static float time
        {
            get { return (float)(s_inFixedStep ? s_fixedTime : s_time); }
        }

        public static float unscaledTime
        {
            get { return (float)s_unscaledTime; }
        }

        /// <summary>
        /// Fixed at 0.02 s with no setter in this stub; Unity has the same default but lets scripts
        /// set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime
        {
            get { return FixedStep; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        internal static void BeginFrame(float dt)
        {
            s_frameCount++;
            s_unscaledTime += dt;
            s_deltaTime = dt * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static bool BeginFixedStep()
        {
            if (s_fixedTime + FixedStep > s_time + 1e-6)
                return false;
            s_fixedTime += FixedStep;
            s_inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep()
        {
            s_inFixedStep = false;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_fixedTime = 0;
            s_deltaTime = 0f;
            s_timeScale = 1f;
            s_frameCount = 0;
            s_inFixedStep = false;
        }
    }
}
