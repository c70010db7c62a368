// Stand-in for Unity's PlayerPrefs: saved key/value pairs, kept in a plain text file when one is set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are int, float or string; the file holds one "type<TAB>key<TAB>value" line per key.
        private static readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private static string m_Path;

        // Loads the given file (if it exists) in place of the current values; every change is then
        // written to it. null keeps values in memory only.
        public static void UseFile(string path)
        {
            m_Path = path;
            m_Values.Clear();
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                if (parts[0] == "i")
                {
                    m_Values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "f")
                {
                    m_Values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    m_Values[key] = text;
                }
            }
        }

        public static bool HasKey(string key)
        {
            return m_Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return m_Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return m_Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return m_Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            m_Values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            m_Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            m_Values[key] = value ?? "";
            Save();
        }

        public static void DeleteKey(string key)
        {
            m_Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            m_Values.Clear();
            Save();
        }

        public static void Save()
        {
            if (m_Path == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in m_Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture)
                    : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(m_Path, text.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    char n = s[i];
                    result.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
