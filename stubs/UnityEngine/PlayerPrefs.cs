// Stand-in for the Unity engine: PlayerPrefs, kept in prefs.txt under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        /// <summary>Forgets the values; the file is read again at the next use.</summary>
        internal static void Unload () { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string key = Unescape(p[0]), v = Unescape(p[2]);
                    if (p[1] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[1] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else values[key] = v;
                }
                return values;
            }
        }

        static string Escape (string s) { return System.Uri.EscapeDataString(s); }

        static string Unescape (string s) { return System.Uri.UnescapeDataString(s); }

        /// <summary>
        /// Changes live only in memory until Save is called, and Unload drops unsaved ones; Unity
        /// also writes PlayerPrefs to disk when the application quits, which this stub never does.
        /// </summary>
        public static void SetInt (string key, int value) { Values[key] = value; }
        public static void SetFloat (string key, float value) { Values[key] = value; }
        public static void SetString (string key, string value) { Values[key] = value; }

        public static int GetInt (string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat (string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString (string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }

        public static bool HasKey (string key) { return Values.ContainsKey(key); }

        public static void DeleteKey (string key) { Values.Remove(key); }

        public static void Save ()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(Escape(kv.Key) + "\t" + type + "\t" + Escape(v));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
