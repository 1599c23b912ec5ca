// Stand-in for Unity's UnityEngine.Time (engine): values set by the stand-in's frame driver (StandIn.Frame).
namespace UnityEngine
{
    public static class Time
    {
        // Sums are kept in double so that many small frames add up exactly enough.
        internal static double m_time, m_unscaledTime, m_fixedTime;

        public static float time { get { return (float)m_time; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get { return (float)m_unscaledTime; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get { return (float)m_unscaledTime; } }
        public static int frameCount { get; internal set; }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            m_time = m_unscaledTime = m_fixedTime = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 0.3333333f;
            timeScale = 1f;
        }
    }
}
