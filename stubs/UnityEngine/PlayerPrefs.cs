// Stand-in for Unity's PlayerPrefs and Resources (outside code): prefs in memory (and a JSON file when named); no resource assets.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string path;

        /// <summary>Host: where prefs live; setting it loads the file if it exists, Save() writes it.</summary>
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                values = path != null && File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                    : new Dictionary<string, JsonElement>();
            }
        }
        static void Put(string key, object v) => values[key] = JsonSerializer.SerializeToElement(v);
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values)); }
        internal static void Reset() { path = null; values = new Dictionary<string, JsonElement>(); }
    }

    public static class Resources
    {
        // The art is not rebuilt: every path loads as a missing one does.
        public static T Load<T>(string path) where T : Object => null;
    }
}
