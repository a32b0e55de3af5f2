// Stand-in for Unity's UnityEngine.Input (outside code): keys and mouse as the host sets them each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> wasHeld = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
        internal static readonly bool[] mouseHeld = new bool[3];
        static readonly bool[] mouseWas = new bool[3], mouseDown = new bool[3];

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode k) => now.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        // Unity's key names: "a", "1", "space", "escape", "return", "up", "f1"...
        static KeyCode Key(string name)
        {
            string n = name.ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "return": case "enter": return KeyCode.Return;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            throw new System.ArgumentException("Input Key named: " + name + " is unknown");
        }
        public static bool anyKey => now.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2];
        public static bool GetMouseButton(int b) => mouseHeld[b] || mouseDown[b];
        public static bool GetMouseButtonDown(int b) => mouseDown[b];

        // Derives this frame's down edges from what the host holds and presses.
        internal static void BeginFrame()
        {
            now.Clear(); now.UnionWith(held); now.UnionWith(pressed);
            down.Clear();
            foreach (var k in now) if (!wasHeld.Contains(k) || pressed.Contains(k)) down.Add(k);
            for (int b = 0; b < 3; b++) mouseDown[b] = mouseHeld[b] && !mouseWas[b];
        }
        internal static void EndFrame()
        {
            wasHeld.Clear(); wasHeld.UnionWith(now); pressed.Clear();
            mouseHeld.CopyTo(mouseWas, 0);
        }
        internal static void Reset()
        {
            held.Clear(); pressed.Clear(); wasHeld.Clear(); down.Clear(); now.Clear();
            for (int b = 0; b < 3; b++) mouseHeld[b] = mouseWas[b] = mouseDown[b] = false;
            mousePosition = Vector3.zero;
        }
    }
}
