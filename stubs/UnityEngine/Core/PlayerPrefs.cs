// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in one JSON file (PLAYERPREFS_PATH, default beside the program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [kind ("i", "f" or "s"), value as invariant text]
        static Dictionary<string, string[]> s_Values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");

        static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                string p = FilePath;
                string text = File.Exists(p) ? File.ReadAllText(p) : "";
                s_Values = text.Trim().Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(text) : null;
                return s_Values ??= new Dictionary<string, string[]>();
            }
        }

        static string Get(string key, string kind) => Values.TryGetValue(key, out var v) && v[0] == kind ? v[1] : null;
        /// <summary>
        /// Each Set writes the whole file at once, and so do DeleteKey and DeleteAll below. Unity
        /// keeps these changes in memory and writes them to disk on Save or when the application
        /// quits.
        /// </summary>
        static void Set(string key, string kind, string value) { Values[key] = new[] { kind, value }; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f") is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value ?? "");
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            string p = FilePath, dir = Path.GetDirectoryName(Path.GetFullPath(p));
            Directory.CreateDirectory(dir);
            File.WriteAllText(p, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }

        // The host's Reset: read the file again on next use (its path may have changed).
        internal static void Reload() => s_Values = null;
    }
}
