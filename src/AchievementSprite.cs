/*
 * Maps an achievement kind to an icon name and loads that icon as a Sprite from the
 * ResourceManager under the achievementIcons folder. A kind with no entry in the table, or whose
 * entry is empty, gets the icon named ok instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementSprite
{
    public Sprite GetSprite(MainInGameLogic.WhatToDoAchievement _acheivement)
    {
        // The table is built anew on every call, and each value is the resource name of an icon
        // under achievementIcons.
        Dictionary<MainInGameLogic.WhatToDoAchievement, string> foundedNames = new Dictionary<MainInGameLogic.WhatToDoAchievement, string>()
        {
            { MainInGameLogic.WhatToDoAchievement.none, string.Empty },
            { MainInGameLogic.WhatToDoAchievement.DoKills, "1" },
            { MainInGameLogic.WhatToDoAchievement.CompleteLevel, "2" },
            { MainInGameLogic.WhatToDoAchievement.CompleteLevelLessThan20Left, "10" },
        { MainInGameLogic.WhatToDoAchievement.CompleteLevelMoreThan80Left, "14" },
            { MainInGameLogic.WhatToDoAchievement.CompleteLevelLessThanTime, "15" },
            { MainInGameLogic.WhatToDoAchievement.DoHeadshots, "3" },
            { MainInGameLogic.WhatToDoAchievement.ExplodeEnemy, "4" },
            { MainInGameLogic.WhatToDoAchievement.ExplodeCars, "5" },
            { MainInGameLogic.WhatToDoAchievement.KillFromHide, "7" },
            { MainInGameLogic.WhatToDoAchievement.KillWithMG, "6" },
            { MainInGameLogic.WhatToDoAchievement.KillWithGun, "8" },
            { MainInGameLogic.WhatToDoAchievement.KillWithRLAtOneTime, "11" },
            { MainInGameLogic.WhatToDoAchievement.KillWithGrenadeAtOneTime, "12" },
            { MainInGameLogic.WhatToDoAchievement.KillWithCarAtOneTime, "13" },
            { MainInGameLogic.WhatToDoAchievement.KillBoss, "3" },
            { MainInGameLogic.WhatToDoAchievement.PaintGraffity, "16" }        };
        

        string spriteName = string.Empty;
        if (foundedNames.ContainsKey(_acheivement))
        {
            spriteName = foundedNames[_acheivement];
        }

        // Covers both a kind that is missing from the table and the none entry, so a lookup for
        // none loads achievementIcons/ok.
        if (string.IsNullOrEmpty(spriteName)) spriteName = "ok";

        // The as cast gives null rather than throwing if the loaded object is not a Sprite.
        return ResourceManager.instance.GetResourceItemAsObject("achievementIcons/" + spriteName) as Sprite;
    }
}
