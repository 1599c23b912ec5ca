using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class ScenarioManager : MonoBehaviour
{

    [System.Serializable]
    public class Wave
    {
        /// <summary>
        /// Index into spawnPoints when SpawnPointsInOrder is set. It wraps to the first point after
        /// the last, so a wave may have more bots than spawn points.
        /// </summary>
        [HideInInspector] public int spawnPointCounter;               // Счетчик для последовательного расположения мобов
        public bool SpawnPointsInOrder;
        public ScenarioEvent onStartWaveAction;                 // При старте волны (дергать только вначале)
        public List<GameObject> spawnPoints;
        public GameObject BotsType;                      //Тип создаваемых ботов
        public float pauseBeforeStartWave;                             // Перед стартом  
        public float pauseAfterWave;                                   // Пауза после последнего бота
        public float delayBetweenSpawns;                               // Пауза между появлением мобов  
        public int botsCount;                            // Количество ботов в волне
        public Transform followTargetOnBorn;                                         // Цель преследования, если надо

        /// <summary>
        /// Returns botsCount only when the prefab's CharacterMain belongs to the given fraction.
        /// Any exception, such as a missing BotsType or component, is logged and counts as zero.
        /// </summary>
        public int GetBotsCount(Fraction _fraction)
        {
            try
            {
                if (BotsType.GetComponent<CharacterMain>().myFraction == _fraction)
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

    // При обработке событий при входе в триггер
    [System.Serializable]
    public class ScenarioEvent : UnityEvent<Object>
    {
    }

    [TooltipAttribute("дергается событие при убийстве всех мобов из волны")]
    public ScenarioEvent endWavesEvent;                                             // дергается событие при убийстве всех мобов из волны

    /// <summary>
    /// Shared by every ScenarioManager in the scene and never reset, so it only grows while the
    /// domain lives.
    /// </summary>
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
            // Each manager's waves get IDs in their own block of 1000, e.g. the second manager to
            // start (number 2) gives wave 3 the ID 2003. The number is taken after this first
            // assignment in Start, so the initial ID is 0.
            waveID = scenarioManagerNum * 1000 + value;
        }

    }

    public int waveID;

    public enum CountCondition
    {
        Always,
        WhenBorned,
        Never
    };
    public CountCondition countMobsForEndOfGame;
    

    private bool isWaveContinues = false;               // Скринпт не запускает новую волну, пока не убьют всех ботов в этой
    private int botsSpawned = 0;                            // Количество заспавленных ботов
    private int botsDead = 0;                           // Количество убитых ботов
    private NewWaveEventTrigger eventTrigger;
    static int debCounter;

    /// <summary>
    /// Indexed by difficulty level minus one, so level 1 reads element 0. The difficulty level must
    /// lie within 1..3.
    /// </summary>
    public bool[] activateOnDifficultyLevel = { true, false, false };
    public bool isNeedToPostToScreen = true;
    public bool waitForKillAll = true;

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
            // With no NewWaveEventTrigger on this object, the waves start immediately.
            if (eventTrigger == null || (eventTrigger != null && eventTrigger.IsEventActivated))
                break;
        }
        // Ждать инициализации EventManager и подсчета NPC
        while (EventManager.Instance == null || !EventManager.Instance.isEventManagerCountedBots)
            yield return new WaitForSeconds(0.1f);

        // Запускать новые волны, пока не закончатся  
        while (true)
        {
            int dfl = MainProcessLogic.instance.postBox.gameData.getDifficultyLevel();
            // When this difficulty is disabled, the manager removes itself before spawning
            // anything.
            if (!activateOnDifficultyLevel[dfl - 1])
            {
                Destroy(gameObject);
                yield break;
            }
            if (currentWaveNum < Waves.Count)
            {
                Debug.Log(name + " starting");
                Wave currentWave = Waves[currentWaveNum];
                // The counter advances before the wave runs, so inside the wave currentWaveNum is
                // one past its index, and the end check below compares the count of waves already
                // started.
                currentWaveNum++;
                isWaveContinues = true;
                botsSpawned = 0;
                botsDead = 0;

                currentWave.onStartWaveAction.Invoke(this);
                while (isWaveContinues)         // Пока текущая волна не закончиться
                {
                    if (botsSpawned < currentWave.botsCount)
                    {
                        // This pause comes before every spawn, not only the first, so each bot
                        // waits pauseBeforeStartWave plus delayBetweenSpawns.
                        yield return new WaitForSeconds(currentWave.pauseBeforeStartWave);
                        SpawnPointScript selectedSpawnPointScript = GetSpawnPoint(currentWave);
                        // When no spawn point is free of the player's view, this pass spawns
                        // nothing and the loop tries again after delayBetweenSpawns.
                        if (selectedSpawnPointScript != null)
                        {
                            CharacterMain myBotMain = selectedSpawnPointScript.BornMob(currentWave.BotsType);
                            if (myBotMain != null)
                            {
                                botsSpawned++;
                                myBotMain.myWaveName = currentWave.ToString();
                                // The closure captures currentWave and its number. A kill from an
                                // earlier wave that arrives late is not counted for the wave
                                // running now.
                                int bornWaveNum = currentWaveNum;
                                myBotMain.OnDieCharacterEvent += (characterMain) =>
                                {
                                    Debug.Log("fromNW botDead " + (++debCounter));
                                    if (bornWaveNum != currentWaveNum)
                                        return;
                                    botsDead++;

                                    // Uses >=, so extra deaths cannot keep the wave open. With
                                    // waitForKillAll set, this is the only exit once every bot has
                                    // spawned.
                                    if (botsDead >= currentWave.botsCount)
                                        isWaveContinues = false;
                                };
                                // With WhenBorned, the kill target grows per spawned bot. With
                                // Always, it is counted up front through GetBotsCount.
                                if (countMobsForEndOfGame == CountCondition.WhenBorned)
                                {
                                    NPCBodyCounter enemyBodyCounter = EventManager.Instance.NpcBodyCounter;
                                    enemyBodyCounter.IncrementNeedToKillBodyCount();
                                }
                                if (currentWave.followTargetOnBorn != null)
                                {
                                    MobAI _mobAI = myBotMain.GetComponent<MobAI>();
                                    if (_mobAI != null)
                                    {
                                        _mobAI.globalDefendOrFollowTarget = currentWave.followTargetOnBorn;
                                    }
                                }
                            }

                        }
                    }
                    else if (!waitForKillAll)
                    {
                        isWaveContinues = false;
                    }

                    yield return new WaitForSeconds(currentWave.delayBetweenSpawns);
                }
                // The pause after the last wave is skipped. Instead the end event fires and the
                // manager destroys itself, which also stops this coroutine.
                if (currentWaveNum < Waves.Count)
                    yield return new WaitForSeconds(currentWave.pauseAfterWave);
                else
                {
                    endWavesEvent.Invoke(this);
                    Destroy(gameObject);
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
        // Random mode makes up to 4 tries to find a point outside the player's field of view and
        // returns null if all of them are visible.
        if (!_wave.SpawnPointsInOrder)
            for (int i = 0; i < 4; i++)                                    // Не больше 4 попыток найти то чего нет.
            {
                // Random.Range with int arguments excludes the upper bound, so ip is always a
                // valid index for a non-empty list.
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

    /// <summary>
    /// Overload for event callbacks: _data is expected to be an EventTrigger.ActivationData
    /// carrying a Wave.
    /// </summary>
    public void AddWave(object _data)
    {
        EventTrigger.ActivationData _ActivationData = _data as EventTrigger.ActivationData;
        AddWave(_ActivationData.Data as Wave);
    }

    public int GetBotsCount(Fraction _fraction)
    {
        int count = 0;
        // Only the Always mode contributes to the up-front kill total. The other modes report zero
        // here.
        if (countMobsForEndOfGame == CountCondition.Always)
        {
            foreach (Wave _w in Waves)
            {
                count += _w.GetBotsCount(_fraction);
            }
        }
        return count;
    }
}
