using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Variant of ScenarioManager that names bot prefabs by string under Prefabs/Character/ and has no
/// difficulty gate or follow target.
/// </summary>
public class ScenarioManagerSaved : MonoBehaviour
{

    // При обработке событий при входе в триггер
    [System.Serializable]
    public class ScenarioEvent : UnityEvent<Object>
    {
    }


    [System.Serializable]
    public class Wave
    {
        /// <summary>
        /// Index for in-order spawning. It wraps to the first point after the last, so a wave may
        /// have more bots than spawn points.
        /// </summary>
        [HideInInspector] public int spawnPointCounter;               // Счетчик для последовательного расположения мобов
        public bool SpawnPointsInOrder;
        public ScenarioEvent onStartWaveAction;                 // При старте волны (дергать только вначале)
        public List<GameObject> spawnPoints;
        public string BotsType;                      //Тип создаваемых ботов
        public float pauseBeforeStartWave;                             // Перед стартом  
        public float pauseAfterWave;                                   // Пауза после последнего бота
        public float delayBetweenSpawns;                               // Пауза между появлением мобов  
        public int botsCount;                            // Количество ботов в волне

        public int GetBotsCount(Fraction _fraction)
        {
            try
            {
                // Loads the prefab only to read its fraction. A missing resource surfaces as an
                // exception and yields zero.
                GameObject pref = ResourceManager.instance.GetResourceItemAsObject("Prefabs/Character/" + BotsType) as GameObject;
                if (pref.GetComponent<CharacterMain>().myFraction == _fraction)
                    return botsCount;
            }
            catch (System.Exception)
            {
                Debug.LogError("SOmethings wrong with get NPC count in wave ", true);
                return 0;
            }
            return 0;
        }
    }

    [TooltipAttribute("дергается событие при убийстве всех мобов из волны")]
    public ScenarioEvent endWavesEvent;                                             // дергается событие при убийстве всех мобов из волны

    private static int scenarioManagerOnSceneCounter = 0;
    private int scenarioManagerNum;

    [SerializeField]
    public List<Wave> Waves;                                                      // Список волн

    private int _currentWave;
    public int currentWaveNum
    {
        get { return _currentWave; }
        set
        {
            _currentWave = value;
            // Each manager's waves get IDs in their own block of 1000, e.g. manager 2 with wave 3
            // gives 2003.
            waveID = scenarioManagerNum * 1000 + value;
        }

    }

    public int waveID;

    public bool isNeedToPostToScreen = true;
    /// <summary>
    /// True means the bots are counted up front in GetBotsCount. False means the kill target is
    /// incremented per spawned bot instead.
    /// </summary>
    public bool countMobsForEndOfGame = true;

    private bool isWaveContinues = false;                           // Скринпт не запускает новую волну, пока не убьют всех ботов в этой
    private int botsSpawned = 0;                                        // Количество заспавленных ботов
    private int botsDead = 0;                                       // Количество убитых ботов
    private NewWaveEventTrigger eventTrigger;
    static int debCounter;

    // Use this for initialization
    void Start()
    {
        currentWaveNum = 0;
        eventTrigger = GetComponent<NewWaveEventTrigger>();
        scenarioManagerNum = ++scenarioManagerOnSceneCounter;
        isWaveContinues = false;
        StartCoroutine(EventsProcessing());
    }

    private IEnumerator EventsProcessing()
    {
        // Ждать пока не активируется эвент
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (eventTrigger == null || (eventTrigger != null && eventTrigger.IsEventActivated))
                break;
        }

        // Ждать инициализации EventManager и подсчета NPC
        while (EventManager.Instance == null || !EventManager.Instance.isEventManagerCountedBots)
            yield return new WaitForSeconds(0.1f);

        // Запускать новые волны, пока не закончатся  
        while (true)
        {
            if (currentWaveNum < Waves.Count)
            {
                Debug.Log(name + " starting");
                Wave currentWave = Waves[currentWaveNum];
                // Advanced before the wave runs, so the end check below sees the count of waves
                // started.
                currentWaveNum++;
                isWaveContinues = true;
                botsSpawned = 0;
                botsDead = 0;

                currentWave.onStartWaveAction.Invoke(this);
                // This loop exits only when every spawned bot has died. There is no early end once
                // all are spawned.
                while (isWaveContinues)         // Пока текущая волна не закончиться
                {
                    if (botsSpawned < currentWave.botsCount)
                    {
                        // This pause comes before every spawn, not only the first.
                        yield return new WaitForSeconds(currentWave.pauseBeforeStartWave);
                        SpawnPointScript selectedSpawnPointScript = GetSpawnPoint(currentWave);
                        if (selectedSpawnPointScript != null)
                        {
                            string myPath = "Prefabs/Character/" + currentWave.BotsType;                                                                      //Тип создаваемых ботов
                            CharacterMain myBotMain = selectedSpawnPointScript.BornMob(myPath);
                            if (myBotMain != null)
                            {
                                botsSpawned++;
                                myBotMain.myWaveName = currentWave.ToString();
                                // Captures currentWave, while botsDead is a field shared by all
                                // waves.
                                myBotMain.OnDieCharacterEvent += (characterMain) =>
                                {
                                    Debug.Log("fromNW botDead " + (++debCounter));
                                    botsDead++;

                                    if (botsDead >= currentWave.botsCount)
                                        isWaveContinues = false;
                                };
                                if (!countMobsForEndOfGame)
                                {
                                    NPCBodyCounter enemyBodyCounter = EventManager.Instance.NpcBodyCounter;
                                    enemyBodyCounter.IncrementNeedToKillBodyCount();
                                }
                            }

                        }
                    }
                    yield return new WaitForSeconds(currentWave.delayBetweenSpawns);
                }
                // After the last wave the event fires, but the object is not destroyed. The outer
                // loop keeps polling every second and does not invoke the event again, since the
                // wave count no longer grows.
                if (currentWaveNum < Waves.Count)
                    yield return new WaitForSeconds(currentWave.pauseAfterWave);
                else
                {
                    endWavesEvent.Invoke(this);
                }
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Получить место рендеринга
    /// </summary>
    private SpawnPointScript GetSpawnPoint(Wave _wave)
    {
        PlayerCharacterController playerController = MainController.instance.GetPlayerController();
        List<GameObject> spawnPoints = _wave.spawnPoints;
        // Random mode makes up to 4 tries to find a point out of the player's view and returns
        // null if all fail.
        if (!_wave.SpawnPointsInOrder)
            for (int i = 0; i < 4; i++)                                    // Не больше 4 попыток найти то чего нет.
            {
                int ip = Random.Range(0, _wave.spawnPoints.Count);
                SpawnPointScript spawnPoint = spawnPoints[ip].GetComponent<SpawnPointScript>();
                if (!spawnPoint.IsThisPointInFov(playerController))
                    return spawnPoint;
            }
        else
        {
            SpawnPointScript spawnPoint = spawnPoints[_wave.spawnPointCounter].GetComponent<SpawnPointScript>();   //Берем в порядке указанном в материнском обьекте
            _wave.spawnPointCounter = (_wave.spawnPointCounter + 1) % spawnPoints.Count;
            return spawnPoint;
        }
        return null;
    }

    public void AddWave(Wave _wave)
    {
        Waves.Add(_wave);
    }

    public void AddWave(object _data)
    {
        EventTrigger.ActivationData _ActivationData = _data as EventTrigger.ActivationData;
        AddWave(_ActivationData.Data as Wave);
    }

    public int GetBotsCount(Fraction _fraction)
    {
        int count = 0;
        if (countMobsForEndOfGame)
        {
            foreach (Wave _w in Waves)
            {
                count += _w.GetBotsCount(_fraction);
            }
        }
        return count;
    }
}
