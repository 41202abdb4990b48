// Stand-in for the Unity engine: Input, whose keys, mouse buttons, touches, axes and acceleration a
// host sets (SetKey, SetMouseButton, SetAxis and the settable properties). A key or button that went
// down is "down" for the next frame only, as in the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsDown = new bool[3];
        static readonly bool[] buttonsUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static int touchCount { get; set; }
        public static bool multiTouchEnabled { get; set; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>
        /// Buttons are tracked apart from keys, so GetKey(KeyCode.Mouse0) stays false here unless
        /// SetKey is used, unlike Unity, where it follows button 0.
        /// </summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !buttons[button]) buttonsDown[button] = true;
            if (!pressed && buttons[button]) buttonsUp[button] = true;
            buttons[button] = pressed;
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws an ArgumentException for an axis
        /// name not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            for (int i = 0; i < 3; i++) buttonsDown[i] = buttonsUp[i] = false;
        }
    }
}
