// Stand-in for UnityEngine.Time: the engine's frame clock (fixed frame length, scaled and unscaled).
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; } = 1f / 30f;

        public static float unscaledDeltaTime { get; internal set; } = 1f / 30f;

        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        public static float realtimeSinceStartup
        {
            // This follows the frame clock here, while Unity reports the real time elapsed since
            // startup, independent of frames.
            get { return unscaledTime; }
        }

        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
