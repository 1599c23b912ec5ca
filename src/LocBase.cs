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
        // Subscribed but never removed, so the static event keeps references to destroyed labels.
        Localization.onLanguageChange += languageChanged;
        languageChanged();
    }

    public void languageChanged()
    {
        try
        {
            textComponent = GetComponent<Text>();
            // Stores the bare translation so subclasses can add suffixes to it later.
            translation = Localization.value(key, string.Empty);
            textComponent.text = translation;
        }
        catch
        {
            Debug.Log("txtlocbase = null wrapped");
        }
    }
}
