/*
 * Value writes translation, then additionalText, then the given runtime text.
 */
using UnityEngine;

public class LocLabelValue :LocBase {

    public void Value(string text)
    {
        textComponent.text = translation + additionalText + text;
    }

    

}
