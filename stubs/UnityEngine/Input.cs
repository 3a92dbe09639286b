// Stand-in for the Unity engine (UnityEngine): Input. The host sets the state of keys, mouse, touches and gyro
// between frames; "Down" and "Up" are true only on the frame of the change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This stub defines only six key codes, with the same numbers Unity gives them, while Unity's
    /// KeyCode has many more members.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        A = 97, D = 100, J = 106,
        RightArrow = 275, LeftArrow = 276
    }

    /// <summary>
    /// This stub has only two phases. Unity's TouchPhase runs Began, Moved, Stationary, Ended,
    /// Canceled, so Ended is 1 here but 3 in Unity.
    /// </summary>
    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public Vector3 gravity { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_wasHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly bool[] s_buttons = new bool[3], s_wasButtons = new bool[3], s_buttonDown = new bool[3], s_buttonUp = new bool[3];
        static Touch[] s_touches = new Touch[0];
        static readonly Gyroscope s_gyro = new Gyroscope();

        public static Vector3 mousePosition { get; set; }
        public static Gyroscope gyro { get { return s_gyro; } }

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        public static bool GetMouseButton(int button) { return s_buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return s_buttonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return s_buttonUp[button]; }

        public static int touchCount { get { return s_touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }

        #region Set by the host (not Unity members)

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) s_held.Add(key); else s_held.Remove(key);
        }

        public static void SetMouseButton(int button, bool held) { s_buttons[button] = held; }

        /// <summary>The touches of the coming frames, with their phases as the device reports them.</summary>
        public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }

        #endregion

        internal static void BeginFrame()
        {
            s_down.Clear();
            foreach (KeyCode k in s_held) if (!s_wasHeld.Contains(k)) s_down.Add(k);
            for (int i = 0; i < 3; i++)
            {
                s_buttonDown[i] = s_buttons[i] && !s_wasButtons[i];
                s_buttonUp[i] = !s_buttons[i] && s_wasButtons[i];
            }
        }

        internal static void EndFrame()
        {
            s_wasHeld.Clear();
            s_wasHeld.UnionWith(s_held);
            Array.Copy(s_buttons, s_wasButtons, 3);
        }

        internal static void Reset()
        {
            s_held.Clear(); s_wasHeld.Clear(); s_down.Clear();
            for (int i = 0; i < 3; i++) s_buttons[i] = s_wasButtons[i] = s_buttonDown[i] = s_buttonUp[i] = false;
            s_touches = new Touch[0];
            mousePosition = Vector3.zero;
            s_gyro.gravity = new Vector3(0, -1, 0);
        }
    }
}
