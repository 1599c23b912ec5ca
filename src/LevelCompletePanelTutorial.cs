using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial step of the level complete panel. In the tutorial run the panel keeps its reward
/// buttons locked; once the results are shown this unlocks Continue alone and starts its attention
/// animation, so the first level ends through Continue.
/// </summary>
public class LevelCompletePanelTutorial : MonoBehaviour
{
    public IEnumerator Tutorial(LevelCompleteModalPanel _panel)
    {
        // The panel stops time, so the pause is in real time.
        yield return new WaitForSecondsRealtime(0.5f);
        _panel.continueButton.interactable = true;
        Animation attention = _panel.continueButton.GetComponent<Animation>();
        if (attention != null)
        {
            attention.enabled = true;
        }
    }
}
