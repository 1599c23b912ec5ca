/*
 * Tracks one AI mission: its type and a Timer that is created lazily and measures how long the
 * mission lasts. The first IsMissionComplete call starts the timer and returns false, and later
 * calls report whether the per-type duration has passed. SetMissionComplete forces completion.
 * Debug info falls back to NotAllowed and zero when reading the timer throws, as it does before
 * the timer exists.
 */
using UnityEngine;


public class AIMissionItem
{
    [System.Serializable]
    public class DebugMissionInfo
    {
        public AIMissionsType type;
        public float missionDurationtimer;
    }

    AIMissionsType type;
    Timer timer;

    public AIMissionItem(AIMissionsType _type)
    {
        type = _type;
        timer = null;
    }

    public void GetDebugMissionInfo(ref DebugMissionInfo info)
    {
        try
        {
            info.type = type;
            info.missionDurationtimer = timer.GetCurrentduration();
        }
        catch
        {
            info.type = AIMissionsType.NotAllowed;
            info.missionDurationtimer = 0;
        }
    }

    float GetMissionDuration(AIMissionsType _type)
    {
        // Durations are seconds added to Time.time; unlisted types last 1 second, and
        // SearchForHide lasts 20.
        float res = 1;
        switch (_type)
        {
            case AIMissionsType.Wait: res = 4; break;
            case AIMissionsType.MoveToTarget: res = 3; break;
            case AIMissionsType.TargetShoot: res = 2; break;
            case AIMissionsType.Idle: res = 1; break;
            case AIMissionsType.SearchForHide: res = 20; break;
        }
        return res;
    }

    public void StartMission()
    {
        timer = new Timer(GetMissionDuration(type));
    }

    public bool IsMissionComplete()
    {
        if (timer == null)
        {
            StartMission();
            return false;
        }
        return timer.IsFinished();
    }

    public void SetMissionComplete()
    {
        if (timer == null)
        {
            // An end time one second before now makes IsFinished true at once.
            timer = new Timer(-1);
        }
        else
        {
            // TimerStop sets the end time to -1, which is below any Time.time, so the mission
            // reads finished.
            timer.TimerStop();
        }
    }

    public AIMissionsType GetMissionType()
    {
        return type;
    }
}
