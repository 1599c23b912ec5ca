/*
 * Base for labels that show the translation of key on a sibling Text and refresh it whenever
 * Localization.onLanguageChange fires.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocBase : MonoBehaviour
{
    [HideInInspector]  public Text textComponent;

    [Header("Localization")]
    public string key = "key";
    public string additionalText = string.Empty;

    [HideInInspector] public string translation;


    void Awake()
    {
        // Subscribed until the label is destroyed.
        Localization.onLanguageChange += languageChanged;
        languageChanged();
    }

    void OnDestroy()
    {
        Localization.onLanguageChange -= languageChanged;
    }

    /// <summary>
    /// Passing string.Empty selects the current language. For example, if translation is Score and
    /// the text reads Score: 10, the part ": 10" is kept and appended to the new word. Any failure,
    /// such as a missing Text, is caught and logged.
    /// </summary>
    public void languageChanged()
    {
        try
        {
            textComponent = GetComponent<Text>();
            // What follows the old translation (the suffix and any runtime value) is kept.
            string rest = !string.IsNullOrEmpty(translation) && textComponent.text.StartsWith(translation, System.StringComparison.Ordinal) ? textComponent.text.Substring(translation.Length) : string.Empty;
            translation = Localization.value(key, string.Empty);
            textComponent.text = translation + rest;
        }
        catch
        {
            Debug.Log("txtlocbase = null wrapped");
        }
    }
}
