// Stand-in for Smart Localization's LanguageManager: looks texts up in a key=value table shipped as a text resource.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private const string TablePath = "Localization/Language";

        // Reset by the host between runs, so created on first use.
        private static LanguageManager instance;

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                }
                return instance;
            }
        }

        private LanguageManager()
        {
            TextAsset asset = Resources.Load<TextAsset>(TablePath);
            if (asset == null)
            {
                Debug.LogWarning("LanguageManager: no table at Resources/" + TablePath);
                return;
            }
            Parse(asset.text);
        }

        // One key=value a line, split at the first '='; blank lines and '#' lines are skipped.
        // Values keep their spaces (e.g. "World rank: ").
        private void Parse(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
        }

        // The text for a key, or null when the key is missing.
        public string GetTextValue(string key)
        {
            string value;
            if (key != null && texts.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
