// Stand-in for the Unity engine's PlayerPrefs: ints and strings kept in memory and written
// to a file, so a later start sees what an earlier one saved. Tests point `path` at their own file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = Path.Combine(AppContext.BaseDirectory, "player.prefs");

        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, object> store
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string v = Uri.UnescapeDataString(p[2]);
                    string key = Uri.UnescapeDataString(p[1]);
                    if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else values[key] = v;
                }
                return values;
            }
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or a normal quit.
        /// </summary>
        static void set(string key, object value) { store[key] = value; Save(); }
        static T get<T>(string key, T fallback) { return store.TryGetValue(key, out object v) && v is T t ? t : fallback; }

        public static void SetInt(string key, int value) { set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
        public static void SetString(string key, string value) { set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void DeleteAll() { store.Clear(); Save(); }

        public static void Save()
        {
            File.WriteAllLines(file, store.Select(p =>
                (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }
}
