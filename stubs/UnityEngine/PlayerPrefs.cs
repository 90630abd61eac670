// Stand-in for Unity's PlayerPrefs: kept in a file (UNITY_PREFS_FILE, default PlayerPrefs.txt in
// the working folder) and written on every Set, so the next run of the program sees them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> values;

        /// <summary>The file the preferences live in; setting it loads that file.</summary>
        public static string File
        {
            get => path ??= System.Environment.GetEnvironmentVariable("UNITY_PREFS_FILE") ?? "PlayerPrefs.txt";
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        string[] p = line.Split('\t', 3);
                        if (p.Length < 3) continue;
                        values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2].Replace("\\n", "\n");
                    }
                return values;
            }
        }

        static void Set(string key, object v) { Values[key] = v; Save(); }

        public static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(kv => kv.Key);
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int d = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : d;
        public static float GetFloat(string key, float d = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : d;
        public static string GetString(string key, string d = "") => Values.TryGetValue(key, out object v) && v is string s ? s : d;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// DeleteKey and DeleteAll rewrite the file at once, while Unity changes only memory until
        /// Save is called or the application quits.
        /// </summary>
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { values = new Dictionary<string, object>(); Save(); }
        public static void Save() =>
            System.IO.File.WriteAllLines(File, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
                (kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString().Replace("\n", "\\n"))));
    }
}
