/*
 * Keeps a queue of game events that other code adds through the static Invoke, and drains it every
 * tenth of a second from a coroutine. The coroutine first waits until the in-game logic and the
 * ResourceManager report they are initialized, and then it creates the NPC body counter that death
 * events feed. Each queued event is handed to a handler chosen by its type. When the handler
 * returns true, the event leaves the queue, while a separate log keeps every event passed to
 * Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventManager :MonoBehaviour{

    #region singleton
    private static EventManager instance = null;
    public static EventManager Instance
    {
        get { return instance; }
    }
    #endregion

    [Serializable]
    public class SimpleEvent
    {
        public enum EventType
        {
            NotDefined = 0,
            NPC_Death = 1,
            LevelStart = 2,
            LevelEnd = 3,
            ShortOfAmmo = 4,
            CompanionUnconscious = 5
        }
        public string tag;
        public EventType type;
        public bool isDone;
        public UnityEngine.Object eventObject;
        public float timeStamp;
        public SimpleEvent(EventType _type, UnityEngine.Object _object = null, string _tag = "")
        {
            type = _type;
            isDone = false;
            eventObject = _object;
            tag = _tag;
        }
    }


    private NPCBodyCounter npcBodyCounter;
    public NPCBodyCounter NpcBodyCounter
    {
        get
        {
            return npcBodyCounter;
        }
    }
    [HideInInspector]
    public bool isEventManagerCountedBots = false;
    List<SimpleEvent> eventsList = new List<SimpleEvent>();
    List<SimpleEvent> eventsLog = new List<SimpleEvent>();
    public List<SimpleEvent> GetEventsList()
    {
        return eventsList;
    }
    public List<SimpleEvent> GetEventsLog()
    {
        return eventsLog;
    }

    void Awake () {
        // The first instance to wake becomes the singleton; a later one only logs an error and
        // stays in the scene without replacing it.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("Double eventManagers in scene", false);
        }
    }

	void Start () {
        StartCoroutine(Logic());
        Extensions.WaitTimeSimple(this, 2f, () => 
        {
            Debug.Log("dif Level " + (MainProcessLogic.instance.postBox.gameData.getDifficultyLevel()),false);
        }, TimeType.GameTime);
       
	}
    IEnumerator Logic()
    {
        do
        {
            yield return new WaitForSeconds(0.1f);
        } while (!MainInGameLogic.GetInstance().Initialized || ResourceManager.instance == null || !ResourceManager.instance.Initialized);
        npcBodyCounter = (new NPCBodyCounter());
        isEventManagerCountedBots = true;
        while (true)
        {
            ProcessEvents();
            // The interval is real time, so event handling continues even when the game is paused
            // with a zero time scale.
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    void ProcessEvents () {
        for (int i = 0; i < eventsList.Count; i++)
        {
            if (OneEventProcessing(eventsList[i]))
            {
                eventsList.RemoveAt(i);
                // Stepping the index back after RemoveAt makes sure the next element, which has
                // shifted into slot i, still gets checked.
                i--;
            }
        }
	}

    private bool OneEventProcessing (SimpleEvent _event)
    {
        bool complexDone = false;
        switch (_event.type)
        { 
            case SimpleEvent.EventType.LevelStart:
                complexDone = LevelStart();
                break;
            case SimpleEvent.EventType.LevelEnd:
                complexDone = LevelEnd();
                break;
            case SimpleEvent.EventType.NPC_Death:
                complexDone = NPCDeath(_event.eventObject);
                break;
            case SimpleEvent.EventType.CompanionUnconscious:
                complexDone = Companion();
                break;
            case SimpleEvent.EventType.ShortOfAmmo:
                complexDone = ShortOfAmmo();
                break;
            // An unhandled type such as NotDefined leaves complexDone false, so the event stays
            // queued and is retried, logging again, on each pass.
            default:
                Debug.LogError("unknown eventType", false);
                break;
        }
        return complexDone;
    }

    /// <summary>
    /// Stamps the event with scaled game time and adds the same object to both the queue and the
    /// log, so any later change to its fields shows in both. The singleton must have woken before
    /// this is called.
    /// </summary>
    public static void Invoke(SimpleEvent _event)
    {
        _event.timeStamp = Time.time;
        EventManager.instance.eventsList.Add(_event);
        EventManager.instance.eventsLog.Add(_event);
    }

    // real event trigger definitions
    bool LevelStart ()
    {
        return true;
    }

    bool LevelEnd()
    {
        return true;
    }

    bool NPCDeath (UnityEngine.Object _object)
    {
        GameObject npcGO = _object as GameObject;
        npcBodyCounter.OnNPCDeath(npcGO);
        return true;
    }

    bool Companion()
    {
        OnScreenMessager.InfoMessage("Companion unconscious", false);
        OnScreenMessager.CloseMessageBox(4f);
        return true;
    }

    public void OnBossEnd ()
    {
        OnScreenMessager.PopupMessage(Localization.value("boss elemenated"), Color.red);
    }

    bool ShortOfAmmo ()
    {
        Debug.Log("NoAmmo on main hero",false);
        return true;
    }

}
