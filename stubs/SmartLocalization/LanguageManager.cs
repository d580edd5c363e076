/*
 * Stand-in for SmartLocalization's LanguageManager, which is outside code that can't be had here.
 * It reads one plain language file per culture, Languages/CODE.txt beside the program, with a
 * "key=value" line per text ("\n" in a value is a line break), and answers GetTextValue from the
 * language last chosen with ChangeLanguage (English until then).
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage("en");
                }
                return instance;
            }
        }

        public void ChangeLanguage(string languageCode)
        {
            string path = Path.Combine(System.AppContext.BaseDirectory, "Languages", languageCode + ".txt");
            if (!File.Exists(path))
            {
                Debug.LogError("LanguageManager: no language file for " + languageCode);
                return;
            }
            var loaded = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) loaded[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
            }
            texts = loaded;
        }

        /// <summary>The text for the key in the loaded language, or null when it has none.</summary>
        public string GetTextValue(string key) => texts.TryGetValue(key, out var value) ? value : null;
    }
}
