/*
 * Turns the device's system language into two static values that every caller shares: a short code
 * string and an integer index. The index picks one entry from a comma-separated translation text
 * asset loaded from Resources. Callers run SelectLanguageCode before GetLanguageText, because
 * GetLanguageText reads whatever index the last selection left, which is 0 until one has run.
 */
using UnityEngine;

public class LanguageLocalisation : MonoBehaviour
{

    /// <summary>
    /// The current language of the player
    /// </summary>
    public static int Language = 0;

    /// <summary>
    /// The current language of the player in string format
    /// </summary>
    public static string StrLanguage = "en";

    /// <summary>
    /// Gets the language text.
    /// </summary>
    /// <returns>The language text.</returns>
    /// <param name="textfile">Textfile to be used from a textasset.</param>
    public static string GetLanguageText(string textfile) 
    {
        // Get the text file
        TextAsset t = (Resources.Load(textfile) as TextAsset);
        // split the text file at the ,
        string data = t.text; 
        // Entries are split on every comma, so a translation that contains a comma becomes two
        // entries and moves every later index by one.
        string[] translations = data.Split(','); // separate them
        
        // Language is the position of an entry, so each file must list translations in index
        // order; Language 2 returns the third entry. A file with fewer than Language + 1 entries
        // throws IndexOutOfRangeException.
        return translations[Language];
    }

    /// <summary>
    /// Selects the game language.
    /// </summary>
    public static void SelectLanguageCode()
    {
        // select the translations based on the language
        if (Application.systemLanguage == SystemLanguage.English)
        {
            // Each branch sets both values together, so StrLanguage and Language always describe
            // the same selection.
            StrLanguage = "en";
            Language = 0;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            StrLanguage = "zh-cn";
            // Index values are not in branch order; they must match the entry order inside the
            // translation files, not the order of these checks.
            Language = 15;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            StrLanguage = "zh-tw";
            Language = 18;
        }
        else if (Application.systemLanguage == SystemLanguage.Danish)
        {
            StrLanguage = "da";
            Language = 3;
        }
        else if (Application.systemLanguage == SystemLanguage.Dutch)
        {
            StrLanguage = "nl";
            Language = 4;
        }
        else if (Application.systemLanguage == SystemLanguage.Finnish)
        {
            StrLanguage = "fi";
            Language = 5;
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            StrLanguage = "fr";
            Language = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            StrLanguage = "de";
            Language = 6;
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            StrLanguage = "id";
            Language = 8;
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            StrLanguage = "it";
            Language = 9;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            StrLanguage = "ja";
            Language = 10;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            StrLanguage = "ko";
            Language = 11;
        }
        else if (Application.systemLanguage == SystemLanguage.Norwegian)
        {
            StrLanguage = "no";
            Language = 13;
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            StrLanguage = "pt";
            Language = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            StrLanguage = "ru";
            Language = 14;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            StrLanguage = "es";
            Language = 12;
        }
        else if (Application.systemLanguage == SystemLanguage.Swedish)
        {
            StrLanguage = "sv";
            Language = 16;
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            StrLanguage = "th";
            Language = 17;
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            StrLanguage = "tr";
            Language = 19;
        }
        else if (Application.systemLanguage == SystemLanguage.Greek)
        {
            StrLanguage = "gr";
            Language = 7;
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            StrLanguage = "ve";
            Language = 20;
        }
        else
        {
            // default
            StrLanguage = "en"; 
            // Any system language not listed here, including SystemLanguage.Unknown, falls back to
            // the same values as English, so it reads the first entry of each file.
            Language = 0;
        }
    }
}
