// Stand-in for UnityEngine's Input and KeyCode (Unity 4): keys pressed through Engine.PressKey are down
// for the next frame only; the mouse (touch) position comes from Engine.SetTouch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        O = 111,
        Home = 278,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    }

    public static class Input
    {
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        static Vector3 s_mouse = new Vector3(640f, 360f, 0f);

        public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static Vector3 mousePosition { get { return s_mouse; } }

        internal static void Press(KeyCode key) { s_pending.Add(key); }
        internal static void SetMouse(Vector3 position) { s_mouse = position; }

        /// <summary>Keys pressed since the last frame go down for this one.</summary>
        internal static void NextFrame()
        {
            HashSet<KeyCode> old = s_down;
            s_down = s_pending;
            s_pending = old;
            s_pending.Clear();
        }

        internal static void Reset()
        {
            s_down.Clear();
            s_pending.Clear();
            s_mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }
}
