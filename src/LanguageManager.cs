using System.Collections.Generic;
using UnityEngine;

public enum Language
{
    English,
    French,
    German,
    Russian,
    Espaniol
}

/// <summary>
/// Text pack of one language, read from Resources/Languages, one key=value a line.
/// </summary>
public static class LanguageManager
{
    private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

    public static bool PackLoaded { get; private set; }

    public static SystemLanguage GetApplicationSystemLanguage()
    {
        return Application.systemLanguage;
    }

    public static void LoadLanguageFile(Language language)
    {
        var asset = Resources.Load<TextAsset>("Languages/" + language);
        if (asset == null)
        {
            Debug.LogError("Language file not found: " + language);
            return;
        }

        _texts.Clear();
        foreach (var line in asset.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator > 0)
            {
                _texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r');
            }
        }
        PackLoaded = true;
    }

    public static string GetText(string key)
    {
        string text;
        // A missing key shows as itself, so untranslated texts stay visible.
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
