// Stands in for NGUI's Localization component: one kept instance; setting currentLanguage loads
// Localization/<language>.txt beside the running assembly ("Key = Value" lines, split at the first
// '=', the key trimmed and the one space after '=' dropped, so a value keeps its own edge spaces;
// other lines ignored). Get returns the value, or the key when missing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Localization : MonoBehaviour
{
    public static Localization instance;

    public string startingLanguage;

    string language;
    Dictionary<string, string> values = new Dictionary<string, string>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        if (language == null && !string.IsNullOrEmpty(startingLanguage)) currentLanguage = startingLanguage;
    }

    public string currentLanguage
    {
        get { return language; }
        set
        {
            language = value;
            values = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Localization", value + ".txt");
            if (!File.Exists(path))
            {
                Debug.Log("Localization: no file " + path);
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim();
                string text = line.Substring(eq + 1).TrimEnd('\r');
                if (key.Length > 0) values[key] = text.StartsWith(" ") ? text.Substring(1) : text;
            }
        }
    }

    public string Get(string key)
    {
        string value;
        if (key != null && values.TryGetValue(key, out value)) return value;
        return key;
    }
}
