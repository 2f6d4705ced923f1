// Stands in for UnityEngine.Input, Touch, TouchPhase and KeyCode: what the player does is set by the host before a frame.
// Host-facing (not in Unity): Input.SetTouches(params Touch[]) - the touches of the next frame only (cleared after it);
// Input.SetMousePosition(Vector3); Input.SetMouseButton(int, bool) and Input.SetKey(KeyCode, bool) - held until changed, GetKeyDown/GetMouseButtonDown/Up true for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        /// <summary>
        /// Only these six keys exist here, with the same numbers as in Unity's KeyCode, which has
        /// many more.
        /// </summary>
        Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_MousePosition;
        static readonly bool[] s_Mouse = new bool[3];
        static readonly bool[] s_MouseDown = new bool[3];
        static readonly bool[] s_MouseUp = new bool[3];
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new System.ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_MouseUp[button]; }

        /// <summary>
        /// Only the press of a key can be asked here, although s_Keys tracks held keys; Unity also
        /// has GetKey and GetKeyUp.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        #region Host entries

        public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

        public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }

        public static void SetMouseButton(int button, bool held)
        {
            if (s_Mouse[button] == held) return;
            s_Mouse[button] = held;
            if (held) s_MouseDown[button] = true; else s_MouseUp[button] = true;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held == s_Keys.Contains(key)) return;
            if (held) { s_Keys.Add(key); s_KeysDown.Add(key); }
            else s_Keys.Remove(key);
        }

        #endregion

        internal static void EndFrame()
        {
            s_Touches = new Touch[0];
            for (int i = 0; i < 3; i++) { s_MouseDown[i] = false; s_MouseUp[i] = false; }
            s_KeysDown.Clear();
        }

        internal static void ResetStandIn()
        {
            EndFrame();
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) s_Mouse[i] = false;
            s_Keys.Clear();
            multiTouchEnabled = false;
        }
    }
}
