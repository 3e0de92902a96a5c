// Stand-in for UnityEngine.Input (Unity engine): key states driven by the host's input loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PressNext = new HashSet<KeyCode>(), s_ReleaseNext = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));

        // Unity's key names: "escape", "left ctrl", "a", "1" ...
        internal static KeyCode Parse(string name)
        {
            // Keypad names such as "[1]", which Unity accepts, are not KeyCode member names, so
            // this stub throws on them.
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            n = n.Replace("ctrl", "control", StringComparison.OrdinalIgnoreCase);
            if (Enum.TryParse(n, true, out KeyCode k)) return k;
            throw new ArgumentException($"Input Key named: {name} is unknown");
        }

        // A press is down (and held) for one frame, then up on the next.
        internal static void Press(KeyCode key) => s_PressNext.Add(key);

        internal static void NextFrame()
        {
            s_Down.Clear(); s_Up.Clear();
            foreach (var k in s_ReleaseNext) { s_Held.Remove(k); s_Up.Add(k); }
            s_ReleaseNext.Clear();
            foreach (var k in s_PressNext) { s_Held.Add(k); s_Down.Add(k); s_ReleaseNext.Add(k); }
            s_PressNext.Clear();
        }

        internal static void Clear() { s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_PressNext.Clear(); s_ReleaseNext.Clear(); }
    }
}
