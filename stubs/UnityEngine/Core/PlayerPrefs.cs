// Stand-in for Unity's UnityEngine.PlayerPrefs (engine), written from the game's calls: the strings are kept in
// persistentDataPath/PlayerPrefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> store;
        static string storePath;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return store;
            }
        }

        internal static void Reset() { store = null; }

        static void Write() { File.WriteAllText(storePath, JsonSerializer.Serialize(store)); }

        /// <summary>
        /// Writes the file on every change, unlike Unity, which writes only on Save or on quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value; Write(); }
        public static string GetString(string key, string defaultValue = "") { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); Write(); }
        public static void Save() { if (Prefs != null) Write(); }
    }
}
