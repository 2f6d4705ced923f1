// Stands in for UnityEngine.PlayerPrefs: key/value pairs kept in a file "PlayerPrefs.txt" in Application.persistentDataPath (GAME_DATA_DIR), written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps typed key/value pairs in a text file, reloading the whole table when the file's write
    /// time or length no longer matches what was last read or written here, and rewriting the whole
    /// file on every set or delete; Unity instead holds changes in memory until Save or quit. A
    /// value stored as one kind and read as another gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        // one line a key: kind (i/f/s), tab, key, tab, value; keys and strings escaped
        static Dictionary<string, string> s_Values;
        static string s_LoadedFrom;
        static string s_Stamp;

        /// <summary>Tells whether the file changed (or went) since it was read or written here.</summary>
        static string Stamp(string path)
        {
            FileInfo f = new FileInfo(path);
            return f.Exists ? f.LastWriteTimeUtc.Ticks + ":" + f.Length : "none";
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values != null && s_LoadedFrom == path && s_Stamp == Stamp(path)) return s_Values;
                s_Values = new Dictionary<string, string>();
                s_LoadedFrom = path;
                s_Stamp = Stamp(path);
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3) s_Values[Unescape(parts[1])] = parts[0] + Unescape(parts[2]);
                    }
                }
                return s_Values;
            }
        }

        static void Set(string key, char kind, string value)
        {
            Values[key] = kind + value;
            Save();
        }

        static string Get(string key, char kind)
        {
            string v;
            if (Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind) return v.Substring(1);
            return null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key, 's');
            return v ?? defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
                sb.Append(pair.Value[0]).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.Substring(1))).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            s_Stamp = Stamp(FilePath);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
