using UnityEngine;


/* BRIEF INFORMATION
 * SettingsManager.staticSettings - заводские установки
 * SettingsManager.userSettings - текущие настройки
 */

/// <summary>
/// Все параметры, которые может выставить игрок
/// </summary>
public static class Settings
{
    public const float DEFAULT_CameraRotateSensivityX = 270; //270 стоковая
    public const float DEFAULT_CameraRotateSensivityY = 5; //5 фиксированая чувствительность

    /// <summary>
    /// These statics start from the defaults on every launch; nothing here stores changes.
    /// </summary>
    public static bool xControlInversion = false;
    public static bool yControlInversion = false;
    public static Vector2 CameraRotateSensivity = new Vector2(Settings.DEFAULT_CameraRotateSensivityX, Settings.DEFAULT_CameraRotateSensivityY);

}
