using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts the current language's text for a key on this object's Text. The texts are read once from
/// Localization.txt in the game's base directory: "key=English text" lines, with optional
/// "key.Language=text" lines (Language as in SystemLanguage, e.g. "ok.French=D'accord"). A language
/// without its own line for a key gets the English text; an unknown key gives the key itself.
/// The chosen language is kept in PlayerPrefs "Language", so it outlives the scene; it is
/// English until one is chosen.
/// </summary>
public class Localize : MonoBehaviour
{
    const string FileName = "Localization.txt";

    /// <summary>
    /// Raised after the language changes: every Localize then shows its text again. It is lowered
    /// in LateUpdate, once every Localize has had its Update.
    /// </summary>
    public static bool UpdateLanguage;

    /// <summary>
    /// The key this Text shows: set in the scene, or by the last LocalizeText call.
    /// </summary>
    public string key;

    static Dictionary<string, string> texts;
    string shownLanguage;

    /// <summary>
    /// The language's name, e.g. "English" or "Arabic".
    /// </summary>
    public static string currentLanguage
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
    }

    /// <summary>
    /// The same as currentLanguage.
    /// </summary>
    public static string curLanguage
    {
        get { return currentLanguage; }
    }

    public static void SetCurrentLanguage(SystemLanguage language)
    {
        PlayerPrefs.SetString("Language", language.ToString());
    }

    /// <summary>
    /// Returns the current language's text for textKey and shows it on this object's Text, if it
    /// has one.
    /// </summary>
    public string LocalizeText(string textKey)
    {
        key = textKey;
        shownLanguage = currentLanguage;
        string value = GetText(textKey, shownLanguage);

        Text label = GetComponent<Text>();
        if (label)
        {
            label.text = value;
        }
        return value;
    }

    void OnEnable()
    {
        ShowKey();
    }

    void Update()
    {
        if (UpdateLanguage || shownLanguage != currentLanguage)
        {
            ShowKey();
        }
    }

    void LateUpdate()
    {
        UpdateLanguage = false;
    }

    void ShowKey()
    {
        if (!string.IsNullOrEmpty(key))
        {
            LocalizeText(key);
        }
    }

    static string GetText(string textKey, string language)
    {
        if (texts == null)
        {
            texts = Load();
        }

        string value;
        if (texts.TryGetValue(textKey + "." + language, out value))
            return value;
        if (texts.TryGetValue(textKey, out value))
            return value;
        return textKey;
    }

    /// <summary>
    /// Blank lines and lines starting with # are skipped. A missing file leaves every key
    /// untranslated.
    /// </summary>
    static Dictionary<string, string> Load()
    {
        var table = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, FileName);
        if (!File.Exists(path))
        {
            Debug.LogWarning("Localize: " + path + " not found");
            return table;
        }

        foreach (string line in File.ReadAllLines(path))
        {
            string trimmed = line.Trim();
            if (trimmed.Length == 0 || trimmed.StartsWith("#"))
                continue;

            int split = trimmed.IndexOf('=');
            if (split <= 0)
                continue;

            table[trimmed.Substring(0, split).Trim()] = trimmed.Substring(split + 1).Trim();
        }
        return table;
    }
}
