// Stand-in for Unity's PlayerPrefs: saved key/value pairs, kept in a plain text file when one is set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Values are int or string; the file holds one "type<TAB>key<TAB>value" line per key.
        private static readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private static string m_Path;

        // Loads the given file (if it exists) in place of the current values; every change is then
        // written to it. null keeps values in memory only.
        internal static void UseFile(string path)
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

        // 0 for a key that is missing or not an int.
        public static int GetInt(string key)
        {
            object value;
            return m_Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        // "" for a key that is missing or not a string.
        public static string GetString(string key)
        {
            object value;
            return m_Values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetInt(string key, int value)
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

        private static void Save()
        {
            if (m_Path == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in m_Values)
            {
                string type = pair.Value is int ? "i" : "s";
                string value = System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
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
