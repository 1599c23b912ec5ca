/*
 * Static analytics helpers: LoggedEvent sends an event name to AppMetrica and to Unity Analytics,
 * and BeginGameLevel keeps the set of visited level names as JSON in PlayerPrefs so it can report
 * repeat visits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

public class ApplicationMetrica : MonoBehaviour
{
    /// <summary>
    /// Serializable so JsonUtility can read and write it, and the empty array lets ToList work on a
    /// fresh object.
    /// </summary>
    [Serializable]
    public class VisitedLevels
    {
        public string[] visitedLevels;
        public VisitedLevels()
        {
            visitedLevels = new string[] { };
        }
    }

    const bool showOnDevicePanel = true;
    const string levelsVisitData = "levels_visit_data";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static Action<string> localLogInstance = Defaults.emptyDelegateS;

    public static void LoggedEvent(string _event, bool _localLog = false)
    {
        Debug.Log("metrica => " + _event, true);
        AppMetrica.LoggedEvent(_event, _localLog);
        EventToAnalytic(_event);
    }

    /// <summary>
    /// Writes only the local log, and nothing is sent to AppMetrica or Analytics.
    /// </summary>
    public static void FstSessionLogedEvent(string _event)
    {
        Debug.Log("metrica => " + _event, true);
    }
    /// <summary>
    /// Example with empty PlayerPrefs: BeginGameLevel with message visit_ and level L1 stores a
    /// list holding only L1 and logs nothing, and a second call finds L1 and logs visit_L1. The
    /// JSON is written back and saved on every call, even when unchanged.
    /// </summary>
    public static void BeginGameLevel(string _msg, string _levelName)
    {
        VisitedLevels _vl;
        string _data = PlayerPrefs.HasKey(levelsVisitData) ? PlayerPrefs.GetString(levelsVisitData) : string.Empty;
        if (string.IsNullOrEmpty(_data))
        {
            _vl = new VisitedLevels();
            List<string> _list = _vl.visitedLevels.ToList();
            _list.Add(_levelName);
            _vl.visitedLevels = _list.ToArray();
        }
        else
        {
            _vl = JsonUtility.FromJson<VisitedLevels>(_data);
            List<string> _list = _vl.visitedLevels.ToList();
            if (!_list.Contains(_levelName))
            {
                _list.Add(_levelName);
                _vl.visitedLevels = _list.ToArray();
            }
            else
            {
                // Логирование поторного захода.
                // The event is logged only on a second or later visit; the first visit just
                // records the level.
                LoggedEvent(_msg + _levelName);
            }
        }

        _data = JsonUtility.ToJson(_vl);
        PlayerPrefs.SetString(levelsVisitData, _data);
        PlayerPrefs.Save();
    }

    // Общая замена метрике
    public static void EventToAnalytic(string _event)
    {
        // Sends the name as a Unity Analytics custom event with no parameters.
        Analytics.CustomEvent(_event);
    }
}
