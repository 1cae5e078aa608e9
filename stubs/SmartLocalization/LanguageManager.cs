// Stand-in for Smart Localization's LanguageManager (SmartLocalization): loads the texts of one
// language from Resources/Localization/<code>.txt (one Key=Value line a key, UTF-8) beside the
// program and hands them out by key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager instance;

        public event ChangeLanguageEventHandler OnChangeLanguage;

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null) instance = new LanguageManager();
                return instance;
            }
        }

        public static bool HasInstance { get { return instance != null; } }

        // An unknown language is reported and the loaded texts stay as they are.
        public void ChangeLanguage(string languageCode)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", languageCode + ".txt");
            if (!File.Exists(path))
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            texts.Clear();
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : null;
        }
    }
}
