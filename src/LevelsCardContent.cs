using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Content of the level cards, one entry per level reference name. The list is read on first use
/// from the text asset Resources/LevelsCardContent, one level reference name per line.
/// </summary>
public class LevelsCardContent : MonoBehaviour
{
    [Serializable]
    public class Level
    {
        // The key into GameData.levels and the localization key of the card's title.
        public string levelName;
        public Sprite levelImage;
    }

    public List<Level> levels = new List<Level>();

    /// <summary>
    /// Returns null for a level that has no card.
    /// </summary>
    public Level GetLevelCardContentByRefName(string _refName)
    {
        if (levels.Count == 0)
        {
            Load();
        }
        return levels.Find(x => x.levelName == _refName);
    }

    private void Load()
    {
        TextAsset data = Resources.Load("LevelsCardContent") as TextAsset;
        foreach (string line in data.text.Split('\n'))
        {
            string levelName = line.Trim();
            if (levelName.Length > 0)
            {
                levels.Add(new Level() { levelName = levelName });
            }
        }
    }
}
