// Stand-in for Unity's UnityEngine.Screen, Resolution and QualitySettings (engine), written from the game's calls: a 1280x720 display.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 720 }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset() { width = 1280; height = 720; }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// In Unity this switches the quality level; this stub ignores both arguments and does
        /// nothing.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }
}
