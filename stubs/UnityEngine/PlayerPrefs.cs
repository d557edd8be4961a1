// Stand-in for UnityEngine.PlayerPrefs (Unity engine): values in memory; Save() writes them as JSON to FilePath (set by the host; none in tests).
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
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store = new Store();
        static string filePath;
        static bool loaded;

        public static string FilePath { get => filePath; set { filePath = value; loaded = false; } }

        static Store S
        {
            get
            {
                if (!loaded && filePath != null && File.Exists(filePath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath));
                loaded = true;
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) { DeleteKey(key); store.ints[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); store.strings[key] = value; }
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || store.strings.ContainsKey(key);
        public static void DeleteKey(string key) { S.ints.Remove(key); store.strings.Remove(key); }
        public static void DeleteAll() { _ = S; store = new Store(); }
        /// <summary>
        /// With FilePath null nothing is persisted, unlike Unity, which writes prefs to the
        /// platform's storage.
        /// </summary>
        public static void Save() { if (filePath != null) File.WriteAllText(filePath, JsonSerializer.Serialize(S)); }

        internal static void Reset() { store = new Store(); filePath = null; loaded = false; }
    }
}
