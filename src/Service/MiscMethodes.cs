using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace Service
{
    /// <summary>
    /// Orders hits by distance. Two hits on the same collider compare equal whatever their
    /// distances.
    /// </summary>
    public class HitsSorter : IComparer<RaycastHit>
    {
        public int Compare(RaycastHit a, RaycastHit b)
        {
            if (a.collider == b.collider)
            {
                return 0;
            }
            return a.distance.CompareTo(b.distance);
        }
    }

    public class MiscMethodes
    {
        /// <summary>
        /// сверяет имя текущей сцены с именем первого уровня
        /// </summary>
        /// <returns><c>true</c>, if first scene was ised, <c>false</c> otherwise.</returns>
        public static bool IsFirstScene()
        {
            //обработка если игра запущена с первого уровня
            if (SceneManager.GetActiveScene().name.ToLower() == "level_1001") //если на первом уровне
            {
                // This is the name GenerateLevelName(1, 1) produces; case is ignored.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Поиск объектов одного класса без учета наследования (т.е. ищем объекты ТОЛЬКО класса T, без учета наследников)
        /// </summary>
        /// <returns>Объекты класса T</returns>
        /// <param name="type">Класс, которому должны принадлежать объекты</param>
        public static T[] FindObjectsOfTypeMatch<T>(System.Type type) where T : MonoBehaviour
        {
            T[] pre = UnityEngine.Object.FindObjectsOfType(type) as T[];
            var list = new List<T>();
            foreach (T p in pre)
            {
                // Exact type match: asking for FlyMessage excludes PopUpMessage objects.
                if (p.GetType() == type)
                {
                    list.Add(p);
                }
            }
            return list.ToArray();
        }
    }


    /// <summary>
    /// Обвертка для связи с PlayerPrefs
    /// </summary>
    public class GameDataFileWork
    {
        /// <summary>
        /// Чтение файла 
        /// </summary>
        /// <returns>Данные игрока или null, если что-либо пошло не так</returns>
        public GameData LoadGameData()
        {

            // Each call builds and initializes a fresh interactor and returns whatever loadData
            // gives.
            MainMenuInteractor tInteractor = new MainMenuInteractor();
            tInteractor.Initialize();
            return tInteractor.loadData();
        }

        /// <summary>
        /// Запись данных игрока в файл
        /// </summary>
        /// <returns><c>true</c>если данные успешно сохранены, <c>false</c>- что-либо пошло не так</returns>
        /// <param name="gameData">Класс со всеми данными, подлежащими запиcи</param>
        public bool SaveGameData(GameData gameData)
        {
            MainMenuInteractor tInteractor = new MainMenuInteractor();
            tInteractor.Initialize();
            tInteractor.saveData(gameData);
            // This always returns true, whatever saveData did.
            return true;
        }
        public static GameData ResetGameDataToDefaults()
        {

            MainMenuInteractor tInteractor = new MainMenuInteractor();
            tInteractor.Initialize();

            // Order matters: delete, store the defaults, then reload. The caller gets what was
            // actually stored, not the in-memory defaults.
            tInteractor.deleteData();
            GameData ret = new GameData();
            ret.resetToDefaults();
            tInteractor.saveData(ret);
            return tInteractor.loadData();

        }

    }

    public class InGameControls
    {
        public void TurnGameControlls(bool flag)
        {
            // Only these controls are toggled. FireControl, Hide, MedKit and Graffity keep their
            // current state.
            String[] names = new string[] { "AreaControl", "JoystickArea", "Aim", "Reload", "ChangeWeapon", "Throw" };

            Transform root = MainProcessLogic.GetMainInGameCanvas();
            if (root == null)
            {
                Debug.LogError("No root canvas named: InGameCanvas/Controlls", false);
            }
            for (int i = 0; i < names.Length; i++)
            {
                // Every name must exist under the canvas, because the search result is used
                // without a check.
                root.SearchHierarchyForChild(names[i], true).gameObject.SetActive(flag);
            }

            // The HUD is switched together with the controls.
            Transform hud = MainProcessLogic.GetMainInGameCanvas().SearchHierarchyForChild("HUD", true);
            if (hud == null)
            {
                Debug.LogError("No root canvas here ", false);
            }
            hud.gameObject.SetActive(flag);
        }

        public void TurnOffAllNonPlayablePanels()
        {
        }
    }

    public class AchievementServiceWrapper
    {
        public GameData GetAchievementsForLevel(string levelName)
        {
            return new GameData();
        }
    }

    /// <summary>
    /// сборка Utils.cs
    /// </summary>
    public class SceneLoader
    {
        public enum SceneLoadSource
        {
            Build,
            Bundle,
        }

        /// <summary>
        /// Overloads that take no source load from bundles.
        /// </summary>
        private const SceneLoadSource DEFAULT_SOURCE = SceneLoadSource.Bundle;

        /// <summary>
        /// Загружает сцену из бандла. Никаких обработчиков загрузки не требует
        /// </summary>
        public BundleLoader.AsyncOpWrapper LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, DEFAULT_SOURCE, null);
        }

        /// <summary>
        /// Загружает сцену из бандла. Никаких обработчиков загрузки не требует
        /// </summary>
        public BundleLoader.AsyncOpWrapper LoadSceneAsync(string sceneName, SceneLoadSource sceneLoadSource)
        {
            return LoadSceneAsync(sceneName, sceneLoadSource, null);
        }

        public BundleLoader.AsyncOpWrapper LoadSceneAsync(string sceneName, I_SceneLoaderInvoker _invoker)
        {
            return LoadSceneAsync(sceneName, DEFAULT_SOURCE, _invoker);
        }

        public BundleLoader.AsyncOpWrapper LoadSceneAsync(string sceneName, SceneLoadSource sceneLoadScource, I_SceneLoaderInvoker _invoker)
        {
            // The build path never calls _invoker, and the returned wrapper only carries the
            // AsyncOperation.
            if (sceneLoadScource == SceneLoadSource.Build)
            {

                BundleLoader.AsyncOpWrapper ret = new BundleLoader.AsyncOpWrapper();

                AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
                Debug.Log("Loading from build " + sceneName);



                ret.ao.op = op;


                // The scene activates as soon as it has loaded, with no wait for a caller signal.
                op.allowSceneActivation = true;


                // This logs right after the load starts, not when it completes.
                Debug.Log("Loading " + sceneName + " is Done");

                return ret;

            }
            else
            {
                //Выбор между независимой передачей аргументов или через ссылку на GameObject
                //Используем независимую парадигму
                BundleLoader tLoader = MainProcessLogic.instance.gameObject.GetComponent<BundleLoader>();
                // The bundle path needs a BundleLoader on MainProcessLogic's object. Otherwise it
                // returns null, so callers must check the result.
                if (tLoader == null)
                {
                    Debug.Log("No bundle Loader in main object", false);
                    return null;
                }
                return tLoader.LoadSceneAsync(sceneName, _invoker);
            }
        }

        public static string GenerateLevelName(int campaign, int mission)
        {
            // Campaign 1, mission 1 gives "level_1001". Missions must stay below 1000 for
            // LevelNameToIndexes to recover them.
            return "level_" + (campaign * 1000 + mission).ToString();
        }

        public static void LevelNameToIndexes(string _levelName, out int campaign, out int mission)
        {
            try
            {
                // "level_2005" gives campaign 2, mission 5. Convert.ToInt16 caps the number at
                // 32767, so campaign 33 and above overflow. A parse failure, an overflow or a null
                // name sets both to -1.
                int tRes = Convert.ToInt16(_levelName.Replace("level_", string.Empty));
                campaign = tRes / 1000;
                mission = tRes % 1000;
            }
            catch
            {
                campaign = mission = -1;
            }
        }
    }

    public class ScreenResoulutionSetter
    {

        Resolution initialResolution;

        public ScreenResoulutionSetter()
        {
            // Captured once, so repeated calls scale from this size rather than from the last
            // scaled one.
            initialResolution = Screen.currentResolution;
        }

        /// <summary>
        /// Изменяет резрешение в зависимости от переданного уровня
        /// </summary>
        /// <param name="_resolutionLavel">необходимый уровень как константа из SettingsManager</param>
        public void SetResolution(int _resolutionLavel)
        {
            // Level 0 gives half size, 1 gives two thirds, and 2 or any other value gives full
            // size. For example, 1920x1080 at level 1 becomes 1280x720. Fullscreen is always
            // requested.
            float tk = 1;
            switch (_resolutionLavel)
            {
                case 0:
                    tk = .5f;
                    break;
                case 1:
                    tk = 0.66666666f;
                    break;
                case 2:
                    tk = 1;
                    break;
            }

            Screen.SetResolution(Mathf.RoundToInt(initialResolution.width * tk),
                                 Mathf.RoundToInt(initialResolution.height * tk),
                                  true);
        }
    } 
}
