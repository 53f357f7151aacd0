// Stand-in for the Unity engine: Input (touches and held keys fed by the host), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        /// <summary>
        /// Touches stay as the host set them across frames until SetTouches or ClearTouches runs,
        /// unlike Unity, which refreshes them, and their phases, every frame.
        /// </summary>
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];
        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);

        /// <summary>Host: the touches on screen from now on.</summary>
        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }
        public static void ClearTouches() { s_Touches = new Touch[0]; }
        /// <summary>Host: hold or release a key.</summary>
        public static void SetKey(KeyCode key, bool held) { if (held) s_Keys.Add(key); else s_Keys.Remove(key); }
        internal static void ClearKeys() => s_Keys.Clear();
    }
}
