/*
 * Texts of the data model's Internationalization.Localization table: one row per key and one
 * column per language (English, Spanish, ...). The language is PlayerPrefs "lang" (a column name,
 * as Languages.localization holds it), English when unset. A key with no row comes back as the key
 * itself, and an empty cell falls back to English. While PlayerPrefs "NoText" is set (the NoText
 * passcode), every text is empty. ChangeLanguage re-applies the texts of every live LocalizeMe.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    private bool ready = false;
    private string currentLanguage;
    private FieldInfo languageColumn;
    private Dictionary<string, Localization> texts = new Dictionary<string, Localization>();

    private IEnumerator Start()
    {
        while (!Singleton<DAO>.Instance.IsReady())
        {
            yield return null;
        }

        foreach (Localization row in Singleton<DAO>.Instance.data.Internationalization.Localization)
        {
            if (row.key != null && !texts.ContainsKey(row.key))
            {
                texts.Add(row.key, row);
            }
        }

        SetLanguage(PlayerPrefs.GetString("lang", "English"));

        ready = true;
    }

    public bool IsReady()
    {
        return ready;
    }

    public string GetLocalizationText(string key)
    {
        if (PlayerPrefs.HasKey("NoText"))
        {
            return string.Empty;
        }

        Localization row;
        if (key == null || !texts.TryGetValue(key, out row))
        {
            return key;
        }

        string text = languageColumn != null ? (string)languageColumn.GetValue(row) : null;
        if (string.IsNullOrEmpty(text))
        {
            text = row.English;
        }

        return text;
    }

    public static string GetLocalizationTextStatic(string key)
    {
        return Instance.GetLocalizationText(key);
    }

    public void ChangeLanguage(string language)
    {
        SetLanguage(language);

        foreach (LocalizeMe localizeMe in LocalizeMe.live.ToArray())
        {
            localizeMe.DoReplace();
        }
    }

    public string GetCurrentLanguage()
    {
        return currentLanguage;
    }

    private void SetLanguage(string language)
    {
        currentLanguage = language;
        languageColumn = typeof(Localization).GetField(language, BindingFlags.Public | BindingFlags.Instance);
    }
}
