using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's objectives on the HUD: one child per objective with its icon and a progress label
/// ("0/6" at the start), updated as MainInGameLogic.Achievements counts.
/// </summary>
public class OnScreenAchievementsRoot : MonoBehaviour
{
    public Color completeColor = Color.green;

    private Dictionary<MainInGameLogic.WhatToDoAchievement, Text> progressLabels = new Dictionary<MainInGameLogic.WhatToDoAchievement, Text>();

    public void SetupAchievementVisualization(Dictionary<MainInGameLogic.WhatToDoAchievement, float> _targetAchievements)
    {
        AchievementSprite sprites = new AchievementSprite();
        foreach (KeyValuePair<MainInGameLogic.WhatToDoAchievement, float> pair in _targetAchievements)
        {
            GameObject item = new GameObject(pair.Key.ToString());
            item.transform.SetParent(transform, false);
            item.AddComponent<Image>().sprite = sprites.GetSprite(pair.Key);

            GameObject label = new GameObject("Progress");
            label.transform.SetParent(item.transform, false);
            Text text = label.AddComponent<Text>();
            text.text = string.Format("0/{0}", pair.Value);
            progressLabels[pair.Key] = text;
        }
    }

    /// <summary>
    /// Shows the progress text, e.g. "3/6"; a completed objective turns completeColor.
    /// </summary>
    public void UpdateAchievement(MainInGameLogic.WhatToDoAchievement _achievement, string _progress, bool _isComplete)
    {
        Text text;
        if (!progressLabels.TryGetValue(_achievement, out text))
        {
            return;
        }
        text.text = _progress;
        if (_isComplete)
        {
            text.color = completeColor;
        }
    }
}
