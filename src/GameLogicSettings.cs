using UnityEngine;

/// <summary>
/// константы, описывающие Все, относящиеся к логике игры
/// </summary>
public static class GameLogicSettings
{
    public const int XP_FOR__FINISH_LEVEL = 15;
    public const int MAX_REVIVE_COUNT = 3; //максимальное кол-во смертей игрока на одном профиле до окончания миссии (на сколько раз можно себя оживить). Затем берется сейв
    public const float CompanionUnconsciousDelay = 15f;
    public enum teamState { NONE, HIRED, WOUNDED } // the values of gameData.team[i]: 0, 1, 2
    public class GangCell
    {
        public int level;
        public int price;
        public GangCell(int _level, int _price) { level = _level; price = _price; }
    }

    /// <summary>
    /// Each cell pairs a level with a price, in ascending order. The array is public and can be
    /// changed at runtime.
    /// </summary>
    public static GangCell[] gangCells = new GangCell[] { 
       new GangCell(5,5000),
       new GangCell(7, 10000),
       new GangCell(9,20000)
    }; 

    /// <summary>
    /// Valid indices are 0 to 2. Values below 1 reduce damage and values above 1 raise it.
    /// </summary>
    public static float[] damageModifiers = new float[] { .7f, 1, 1.4f };

}
