// Plain stand-in for the Unity engine: Input, set by the host for each frame (keys, mouse, touches,
// acceleration, axes). Down and Up are true for the one frame in which the state changed.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's KeyCode has far more keys, numbered otherwise; only these exist here.
    /// </summary>
    public enum KeyCode { None, Escape, F, I, O, P, X, Z }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<string> keys = new HashSet<string>();
        static HashSet<string> lastKeys = new HashSet<string>();
        internal static readonly bool[] buttons = new bool[3];
        static readonly bool[] lastButtons = new bool[3];
        internal static Touch[] touchList = new Touch[0];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        internal static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        /// <summary>
        /// An unknown key name just gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKey(string name) { return keys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetKeyDown(string name) { return keys.Contains(name) && !lastKeys.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
        public static bool GetKeyUp(string name) { return !keys.Contains(name) && lastKeys.Contains(name); }

        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        /// <summary>
        /// An axis that was never set gives 0 here, where Unity throws for an axis missing from its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        internal static void EndFrame()
        {
            lastKeys = new HashSet<string>(keys);
            buttons.CopyTo(lastButtons, 0);
        }

        internal static void Reset()
        {
            keys.Clear();
            lastKeys.Clear();
            System.Array.Clear(buttons);
            System.Array.Clear(lastButtons);
            touchList = new Touch[0];
            axes.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }
    }
}
