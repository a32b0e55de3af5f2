// Stand-in for Unity's UnityEngine.Input (outside code): keys and mouse as the host sets them each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F2 = 283
    }

    public static class Input
    {
        // Keys the host pressed for the next frame: down and held in it, cleared after it.
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly bool[] mouseHeld = new bool[3];
        static readonly bool[] mouseWas = new bool[3], mouseDown = new bool[3];

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode k) => pressed.Contains(k);
        public static bool GetKeyDown(KeyCode k) => pressed.Contains(k);
        // Unity's key names for the one-word keys ("space", "escape", "a"): the KeyCode's name in lower case.
        public static bool GetKeyDown(string name) =>
            Enum.TryParse(name, true, out KeyCode k) && char.IsLetter(name[0]) ? GetKeyDown(k) : throw new ArgumentException("Input Key named: " + name + " is unknown");
        public static bool anyKey => pressed.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2];
        public static bool GetMouseButton(int b) => mouseHeld[b] || mouseDown[b];
        public static bool GetMouseButtonDown(int b) => mouseDown[b];

        // Derives this frame's mouse-down edges from what the host holds.
        internal static void BeginFrame()
        {
            for (int b = 0; b < 3; b++) mouseDown[b] = mouseHeld[b] && !mouseWas[b];
        }
        internal static void EndFrame()
        {
            pressed.Clear();
            mouseHeld.CopyTo(mouseWas, 0);
        }
        internal static void Reset()
        {
            pressed.Clear();
            for (int b = 0; b < 3; b++) mouseHeld[b] = mouseWas[b] = mouseDown[b] = false;
            mousePosition = Vector3.zero;
        }
    }
}
