// Stand-in for UnityEngine.Screen and UnityEngine.SleepTimeout: a portrait phone screen of 1080x1920 at 420 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 420f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
