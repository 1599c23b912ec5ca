/*
 * A Text whose text setter takes a localization key, keeps it in keyText and shows its
 * translation, so Localize can re-translate on language change. nonlocalizabletext sets literal
 * text and marks it with the nonlocalizable sentinel, which Localize skips.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LocalizableText : Text
{
    private string keyText;

    /// <summary>
    /// The inspector text is taken as the key. In play mode translation waits for Localization to
    /// finish init, while in the editor the key is cleared.
    /// </summary>
    void Start()
    {
        if (string.IsNullOrEmpty(keyText))
        {
            keyText = base.text;
        }
        if (Application.isPlaying)
        {
            StartCoroutine(GetLocal());
        }
        else
        {
            keyText = null;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        

        Localization.onLanguageChange += Localize;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Localization.onLanguageChange -= Localize;
    }

    IEnumerator GetLocal()
    {
        Localization.init();
        while (!Localization.IsInit())
        {
            yield return null;
        }
        Localize();
    }

    public void Localize()
    {
        if (keyText != null && keyText != "nonlocalizable")
        {
            text = keyText;
        }
    }


    public override string text
    {
        get
        {
            return base.text;
        }
        set
        {
            base.text = Localization.value(value);
            keyText = value;
        }
    }

    public string nonlocalizabletext
    {
        get
        {
            return base.text;
        }
        set
        {
            base.text = value;
            keyText = "nonlocalizable";
        }
    }
}
