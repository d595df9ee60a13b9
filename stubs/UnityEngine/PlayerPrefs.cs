// Stand-in for UnityEngine's PlayerPrefs (Unity 4): kept in <persistentDataPath>/playerprefs.txt, one line a
// key: "i<TAB>key<TAB>value" (int), "f..." (float, invariant culture), "s..." (string); written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        static string FilePath
        {
            get { return string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { s_values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { s_values[key] = value; Save(); }

        public static void Save()
        {
            string path = FilePath;
            if (path == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
                text.Append(type).Append('\t').Append(kv.Key).Append('\t').Append(value).Append('\n');
            }
            File.WriteAllText(path, text.ToString());
        }

        /// <summary>Reads the file of the data folder (Engine.Reset).</summary>
        internal static void Load()
        {
            s_values.Clear();
            string path = FilePath;
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t', 3);
                if (part.Length < 3)
                {
                    continue;
                }
                int i;
                float f;
                if (part[0] == "i" && int.TryParse(part[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                {
                    s_values[part[1]] = i;
                }
                else if (part[0] == "f" && float.TryParse(part[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                {
                    s_values[part[1]] = f;
                }
                else if (part[0] == "s")
                {
                    s_values[part[1]] = part[2];
                }
            }
        }
    }
}
