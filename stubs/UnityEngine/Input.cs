// Stand-in for the Unity engine: Input, whose buttons, keys and axes the host and tests set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>GetButtonDown (and GetKeyDown) true during the next frame only.</summary>
        public static void Press (string button) { pressed.Add(button); }

        /// <summary>Pressed on the next frame and held until Release.</summary>
        public static void Hold (string name) { if (held.Add(name)) pressed.Add(name); }

        public static void Release (string name) { held.Remove(name); }

        public static void SetAxis (string axis, float value) { axes[axis] = value; }

        internal static void NextFrame ()
        {
            down = pressed;
            pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        internal static void Clear ()
        {
            held.Clear();
            pressed.Clear();
            down.Clear();
            axes.Clear();
        }

        public static bool GetButtonDown (string buttonName) { return down.Contains(buttonName); }

        public static bool GetButton (string buttonName) { return held.Contains(buttonName) || down.Contains(buttonName); }

        public static bool GetKey (KeyCode key) { return GetButton(key.ToString()); }

        public static bool GetKeyDown (KeyCode key) { return GetButtonDown(key.ToString()); }

        /// <summary>
        /// An axis never set reads 0 in this stub, while Unity throws an ArgumentException for an
        /// axis missing from its input settings. GetAxisRaw also returns this same value, without
        /// Unity's difference between smoothed and raw input.
        /// </summary>
        public static float GetAxis (string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static float GetAxisRaw (string axisName) { return GetAxis(axisName); }
    }
}
