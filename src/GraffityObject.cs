using UnityEngine;

/// <summary>
/// A wall spot for graffiti. The player's BeginPaint paints it; once painted it counts toward the
/// PaintGraffity objective and stays completed.
/// </summary>
public class GraffityObject : MonoBehaviour
{
    public bool isCompleted;

    public void Paint()
    {
        if (isCompleted)
        {
            return;
        }
        isCompleted = true;
        MainInGameLogic.GetInstance().mainAchievements.AddOneAchievement(MainInGameLogic.WhatToDoAchievement.PaintGraffity);
    }
}
