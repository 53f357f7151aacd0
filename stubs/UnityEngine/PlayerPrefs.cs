// Stand-in for the Unity engine: PlayerPrefs kept in a JSON file (PlayerPrefs.FilePath) so values outlive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string s_Path;
        static Dictionary<string, string[]> s_Data;   // key -> [type ("int"|"float"|"string"), value]
        static readonly object s_Lock = new object();

        /// <summary>Default: env LUDO_PREFS, else ludo-prefs.json in the current directory. Setting it re-reads lazily.</summary>
        public static string FilePath
        {
            get => s_Path ?? (Environment.GetEnvironmentVariable("LUDO_PREFS") is string e && e.Length > 0 ? e : Path.Combine(Directory.GetCurrentDirectory(), "ludo-prefs.json"));
            set { lock (s_Lock) { s_Path = value; s_Data = null; } }
        }

        /// <summary>Re-reads the file (a restart).</summary>
        public static void Reload() { lock (s_Lock) { s_Data = null; Data(); } }

        static Dictionary<string, string[]> Data()
        {
            if (s_Data != null) return s_Data;
            s_Data = new Dictionary<string, string[]>();
            try
            {
                if (File.Exists(FilePath))
                    s_Data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) ?? s_Data;
            }
            catch (Exception ex) { Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + ex.Message); }
            return s_Data;
        }

        static string Get(string key, string type)
        {
            lock (s_Lock) return key != null && Data().TryGetValue(key, out string[] v) && v.Length == 2 && v[0] == type ? v[1] : null;
        }
        static void Set(string key, string type, string value)
        {
            // Each Set rewrites the whole file on the spot. Unity keeps changes in memory and
            // writes them when PlayerPrefs.Save is called or the application quits.
            lock (s_Lock) { Data()[key] = new[] { type, value }; Write(); }
        }
        static void Write()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data(), new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "float") is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");
        public static bool HasKey(string key) { lock (s_Lock) return key != null && Data().ContainsKey(key); }
    }
}
