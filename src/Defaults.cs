using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Дефолтные значения для переменных 
/// Если переменные неперегружены, то берем их из этого класса (По возможности
/// Для критических настроект, действует следующий порядок: "Настройки игрока"->"Настройки платформы" -> "Настройки игры"
/// </summary>
public static class Defaults
{
    public const string plPrefsaskedGDPR = "askedGDPR";
    public const string plPrefsinEUKey = "inEUKey";

    /// <summary>
    /// показывать ли жизни NPC
    /// </summary>
    public const bool showNPCLifeStripe = false;

    ///<summary>
    /// Константы IAP
    ///</summary>
    public const string PublicGPKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// // YandexMetricaConst
    /// </summary>
    public const string YandexMetricaKey = "YOUR_APPMETRICA_API_KEY";
    /// <summary>
    /// // Appodeal keys
    /// </summary>
    public const string AppodealKey = "YOUR_APPODEAL_APP_KEY";

	public const bool NETWORK_CONNECTION_CHECK = true;
 
    /// <summary>
    /// This is separate from SceneLoader's own DEFAULT_SOURCE; both currently select Bundle.
    /// </summary>
    public const Service.SceneLoader.SceneLoadSource sceneLoadSource = Service.SceneLoader.SceneLoadSource.Bundle;
    public const float invulnerabilityTime = 6; //секунда бессмертия игрока
    /// <summary>
    /// Shared no-op delegates, to pass instead of null so callers need no null check.
    /// </summary>
    public static readonly Action emptyDelegate = delegate { };
    public static readonly Action<string> emptyDelegateS = delegate (string s) {};

    /// <summary>
    /// версия игры - полная или неполная
    /// О полной версии рассказывает баннер
    /// </summary>
    public const bool isSplittedVersion = false;

    /// <summary>
    /// Must match the rig's transform name exactly, including the prefix.
    /// </summary>
    public const string handBone = "mixamorig:RightHand";
    //жизненно важные константы 

    public const string persPrefabsResourcePath = "Prefabs/Character";
    public const string audioWeaponsRootResourcePath = "Audio/Weapons";

    /// <summary>
    /// The trailing slash is required, because GetIconSpriteByMenuName appends the weapon name
    /// directly. Case does not matter, since lookup lowercases paths.
    /// </summary>
    public const string ICON_RESOURCEROOTNAME = "gui/controls/weaponIcons/";
    public const string miscPrefabsPath = "Prefabs/misc";

    public const string InGameCanvasName = "InGameCanvas";

    ///<summary>
    /// Имя предпочетительного канваса для отображения подводки к оружию
    ///</summary>
    public const string CanvasAimInfo = "AimInfo";
    public const string CanvasHUDFlyingInfo = "FromHUDMessage";
    public const string MainObjectName = "Main";
    /// <summary>
    /// TurnGameControlls quotes this same path in its error message.
    /// </summary>
    public const string InGameCanvasContollsName = "InGameCanvas/Controlls";
    public const float TimeScale = 1.0f;
    public const float ZOOMED_DISTANCE = 200.0f;
    /// <summary>
    /// Unlike ZOOMED_DISTANCE, this is static rather than const, so it can change at runtime.
    /// </summary>
    public static float NORMAL_DISTANCE = 60.0f;

	public static string bundleUrlRoot = "xxx"; 

	public const string mainMenuName = "MainMenu";
	public const string loadingSceneName = "loadingscene";
	public const string entryPointSceneName = "EntryPoint";

    public const string VersionNumberURL = "http://updates.example/version";

    public const string gameMarketUrl = "https://play.google.com/store/apps/details?id=com.example.game";

    public const string remoteResourcePath = "http://resources.example/data/resourcegta.asset";
    /// <summary>
    /// Словарь перевода классов контроллеров в их имя
    /// </summary>
    public static readonly Dictionary<MainController.ControllerType, string> ControllerTypeToString = new Dictionary<MainController.ControllerType, string>()
    {
      {MainController.ControllerType.CameraRotation ,"AreaControl"},
      {MainController.ControllerType.JoysticPosition,"JoystickArea"},
      {MainController.ControllerType.ShootWeapon,"FireControl"},
      {MainController.ControllerType.ChangeWeapon,"ChangeWeapon"},
      {MainController.ControllerType.ReloadWeapon,"Reload"},
      {MainController.ControllerType.Aim,"Aim"},
      {MainController.ControllerType.Hide,"Hide"},
      {MainController.ControllerType.ThrowGrenade,"Throw"},
      {MainController.ControllerType.FirstAid,"MedKit"},
      {MainController.ControllerType.PaintGraffity, "Graffity" }

    };
    public const float TALL_COVER_THRESHOLD = 1.6f;

    public const int MaxMedKitAmount = 3;

    /// <summary>
    /// Hard and soft prices are kept apart; the revive prices are mutable statics, not constants.
    /// </summary>
    public static class Prices
    {
        public const int medKitHardCost = 1;
        public const int medKitSoftCost = 1500; //3,000 в оригинале GTA

        public const int energyHardPrice = 1;

		public static int priceInSoftForRevive = 2500;
        public static int priceInHardForRevive = 2; //энергия
    }

    /// <summary>
    /// Colour components are in the 0 to 1 range.
    /// </summary>
    public static readonly Color OrangeColor = new Color(0.95f, 0.7f, 0.02f, 1.0f);
    public static readonly Color GreenColor = new Color(0.2f, 0.511f, 0.12f, 1.0f);
}
