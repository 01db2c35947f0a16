// Stand-in for UnityEngine.PlayerPrefs (Unity engine): ints and strings kept in a text file named by UNITY_PLAYERPREFS (default PlayerPrefs.prefs in the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Values load from the file on first access and stay in s_Values. Each line holds a type
    /// letter, the key and the value, separated by tabs and written with backslash escapes.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Path;

        static Dictionary<string, object> values
        {
            get
            {
                if (s_Values == null)
                    Load();
                return s_Values;
            }
        }

        internal static void ResetCache()
        {
            s_Values = null;
            s_Path = null;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each Set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                text.Append(pair.Value is int ? 'i' : 's').Append('\t').Append(Escape(pair.Key)).Append('\t');
                text.Append(Escape(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(s_Path, text.ToString());
        }

        static void Load()
        {
            string name = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            s_Path = Path.GetFullPath(string.IsNullOrEmpty(name) ? "PlayerPrefs.prefs" : name);
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(s_Path))
                return;
            foreach (string line in File.ReadAllLines(s_Path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                if (parts[0] == "i")
                    s_Values[key] = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                else
                    s_Values[key] = value;
            }
        }

        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i++;
                    c = text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
