// Stand-in for Unity's UnityEngine.Application and its enums (engine), written from the game's calls.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage { Belarusian = 3, English = 10, Russian = 30, Ukrainian = 37 }

    public enum LogType { Error = 0, Log = 3, Exception = 4 }

    public enum ThreadPriority { Low = 0 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        // Stand-in only: the last URL given to OpenURL.
        public static string lastOpenedURL;

        /// <summary>
        /// Unlike Unity's fixed per-platform folder, this is GAME_DATA_DIR, else "persistent" under
        /// the working directory, created on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "persistent" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Always Android, and systemLanguage always English; Unity reports the real ones.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_NETWORK") == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { set { } }

        /// <summary>
        /// Only records the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { lastOpenedURL = url; }

        static bool inLog;

        internal static void CallLog(string condition, string stackTrace, LogType type)
        {
            if (inLog || logMessageReceived == null) return;
            inLog = true;
            try { logMessageReceived(condition, stackTrace, type); }
            finally { inLog = false; }
        }
    }
}
