// Stand-in for Unity's UnityEngine.PlayerPrefs (engine), written from the game's calls: kept in
// persistentDataPath/PlayerPrefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static Store Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void Reset() { store = null; }

        static void Write() { File.WriteAllText(storePath, JsonSerializer.Serialize(store)); }

        public static void SetInt(string key, int value) { Prefs.floats.Remove(key); Prefs.strings.Remove(key); Prefs.ints[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Prefs.ints.Remove(key); Prefs.strings.Remove(key); Prefs.floats[key] = value; Write(); }
        public static void SetString(string key, string value) { Prefs.ints.Remove(key); Prefs.floats.Remove(key); Prefs.strings[key] = value; Write(); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return Prefs.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return Prefs.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v; return Prefs.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.ints.Remove(key); Prefs.floats.Remove(key); Prefs.strings.Remove(key); Write(); }
        public static void DeleteAll() { Prefs.ints.Clear(); Prefs.floats.Clear(); Prefs.strings.Clear(); Write(); }
        public static void Save() { if (Prefs != null) Write(); }
    }
}
