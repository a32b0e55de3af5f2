// Stand-in for the Unity player's host side (outside code): what the start and tests drive the engine with.
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Registers a scene: loading it destroys unkept objects and calls build; Awake/OnEnable run after it returns.</summary>
        public static void RegisterScene(string name, Action build) => Runtime.scenes[name] = build;

        /// <summary>Runs one frame of 1/60 s: destroys the host's input caused, pending scene load, Start, Update, coroutines, LateUpdate, end-of-frame Destroy.</summary>
        public static void Frame() => Runtime.Frame(1f / 60f);

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Runs frames of 1/60 s until that much game time has passed.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds - 1e-4f;
            while (Time.time < end) Frame();
        }

        /// <summary>Destroys every object and clears engine state (scene registry kept).</summary>
        public static void Reset()
        {
            Runtime.Reset(); Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
            WWW.Proxy = null; Screen.width = 1080; Screen.height = 1920;
        }

        /// <summary>A GameObject outside every scene (a prefab); objects parented under it belong to it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { prefab = true };
            Runtime.built.Remove(go);
            return go;
        }

        /// <summary>The key is down and held for the next frame only.</summary>
        public static void PressKey(KeyCode k) => Input.pressed.Add(k);

        /// <summary>Sets the mouse's screen position (pixels, origin bottom-left).</summary>
        public static void SetMouse(Vector3 screenPos) => Input.mousePosition = screenPos;

        /// <summary>Holds or releases a mouse button (0 left); a press shows as GetMouseButtonDown in the next frame.</summary>
        public static void SetMouseButton(int button, bool down) => Input.mouseHeld[button] = down;
    }
}
