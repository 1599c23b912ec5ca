// Stand-in for Unity's UnityEngine.Input, Touch, TouchPhase, KeyCode (engine), written from the game's calls.
// No device here: state stays empty unless a test sets it (stand-in only members); pressed keys/buttons last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // Stand-in only: the touches and pointer a test wants the game to see.
        public static List<Touch> standInTouches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return standInTouches.Count; } }
        public static Touch GetTouch(int index) { return standInTouches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

        // Stand-in only: a key / mouse button pressed for the next frame.
        public static void StandInPressKey(KeyCode key) { keysDown.Add(key); }
        public static void StandInPressMouseButton(int button) { buttonsDown.Add(button); }

        internal static void Reset()
        {
            standInTouches.Clear();
            mousePosition = Vector3.zero;
            EndFrame();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }
}
