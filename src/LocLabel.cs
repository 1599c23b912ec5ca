/*
 * On every enable, rewrites the text as translation plus additionalText.
 */
using UnityEngine;

public class LocLabel : LocBase {

    void OnEnable()
    {
        textComponent.text = translation + additionalText;
    }
}
