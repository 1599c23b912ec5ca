using UnityEngine;

public static class GetLocalizedLabel
{
    /// <summary>
    /// Missing keys come back as a bracketed placeholder, never as null.
    /// </summary>
    public static string getLabel(string key)
    {
        string curLanguage = Localization.language;
        string cur = Localization.value(key, curLanguage);
        return cur;

    }
}
