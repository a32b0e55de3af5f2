// Stand-in for Unity's UnityEngine.SceneManagement (outside code): scenes built by host-registered builders.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Runtime.sceneName };
        // Loads at the start of the next frame, as Unity does.
        public static void LoadScene(string sceneName) { if (Known(sceneName)) Runtime.pendingScene = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation(sceneName);
            Runtime.loading.Add(op);
            return op;
        }
        static bool Known(string name)
        {
            if (Runtime.scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        // Loading takes two frames; activation waits at 0.9 until allowed.
        internal bool Tick()
        {
            if (progress >= 0.9f && allowSceneActivation) return true;
            // Progress rises by a fixed 0.45 each tick, so it holds at 0.9 after two ticks; in
            // Unity, progress follows the real load before holding at 0.9.
            progress = System.Math.Min(0.9f, progress + 0.45f);
            return false;
        }
        internal void Finish() { progress = 1f; isDone = true; }
    }
}
