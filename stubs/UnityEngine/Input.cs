// Stand-in for the Unity engine, which can't run here: the keyboard as the host holds it, frame by frame,
// and the cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's KeyCode has far more keys than this stub.
    /// </summary>
    public enum KeyCode
    {
        A, D, E, I, J, K, L, Q, S, W,
        LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
        Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return before.Contains(key) && !held.Contains(key);
        }

        /// <summary>
        /// Unity names the keypad keys "[0]" to "[9]".
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            string key = name.StartsWith("[") ? "Keypad" + name.Trim('[', ']') : name;
            return GetKeyDown(Enum.Parse<KeyCode>(key, true));
        }

        /// <summary>
        /// Only two axes exist here, each read from a fixed key pair; Unity reads its axes from the
        /// project's input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
                return Axis(KeyCode.A, KeyCode.D);
            if (axisName == "Horizontal1")
                return Axis(KeyCode.LeftArrow, KeyCode.RightArrow);
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Axis(KeyCode negative, KeyCode positive)
        {
            return (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}
