/*
 * Stores localized text per language and looks up strings by key in the language saved in
 * PlayerPrefs, which defaults to en. After JSON deserialization, each language is checked against
 * the first language's key count and for repeated keys, and problems are only logged as errors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class LanguageProperties
{
    [SerializeField]
    public string LangID;
    [SerializeField]
    public LocalizedItem[] items;

    public string GetText (string key)
    {
        foreach (var item in items)
        {
            if (item.key == key)
                return item.text;
        }
        // Missing keys come back marked, e.g. key TITLE gives '# TITLE #', so gaps show on screen
        // instead of failing.
        return "# " + key + " #";
    }
}

[System.Serializable]
public class LocalizedItem
{
    [SerializeField]
    public string key;
    [SerializeField]
    public string text;
}

[System.Serializable]
public class LocaleConfiguration : ISerializationCallbackReceiver
{
    [SerializeField]
    public LanguageProperties[] languages;

    
    public LanguageProperties GetLanguage(string langID)
    {
        foreach (var lang in languages)
        {
            if (lang.LangID == langID)
                return lang;
        }
        // An unknown language id falls back to the first language in the array.
        return languages[0];
    }
    public string GetText (string ID)
    {
        return GetLanguage(PlayerPrefs.GetString("language", "en")).GetText(ID);
    }
    public void OnAfterDeserialize()
    {
        // The first language sets the expected key count. Only the counts are compared, not which
        // keys each language has.
        int keyNum = languages[0].items.Length;
        bool errors = false;
        foreach (var lang in languages)
        {
            if (lang.items.Length != keyNum)
            {
                Debug.LogError("language " + lang.LangID + " does not have " + keyNum + " keys!");
                errors = true;
            }
            // Duplicate keys are reported here because GetText would return only the first item
            // with that key.
            HashSet<string> keys = new HashSet<string>();
            foreach (var item in lang.items)
            {
                if (keys.Contains(item.key))
                {
                    Debug.LogError("language " + lang.LangID + " has repeated key: " + item.key);
                    errors = true;
                }
                keys.Add(item.key);
            }
        }
    }

    public void OnBeforeSerialize()
    {
    }
}
