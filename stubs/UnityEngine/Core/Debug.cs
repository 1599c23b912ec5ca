// Stand-in for Unity's UnityEngine.Debug (engine), written from the game's calls: the log goes to stdout.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(LogType type, string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(kind + text);
            Console.Out.Flush();
            Application.CallLog(message is Exception e ? e.GetType().Name + ": " + e.Message : text, message is Exception ex ? ex.StackTrace ?? "" : "", type);
        }
        public static void Log(object message) { Write(LogType.Log, "", message); }
        public static void Log(object message, Object context) { Write(LogType.Log, "", message); }
        public static void LogError(object message) { Write(LogType.Error, "Error: ", message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, "Exception: ", exception); }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which pauses the editor; DrawLine and DrawRay
        /// likewise draw nothing.
        /// </summary>
        public static void Break() { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
