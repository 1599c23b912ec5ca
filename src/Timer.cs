/*
 * Measures a deadline on scaled Time.time; stopping moves the end to -1 so the timer reads
 * finished.
 */
using UnityEngine;

public class Timer
{
    public Timer(float _time)
    { 
        timeToFinish = Time.time + _time;
    }

    public bool IsFinished()
    {
        if (Time.time > timeToFinish) { return true; }
        return false;
    }

    public float GetCurrentduration()
    {
        // Negative once the deadline has passed.
        return timeToFinish - Time.time;
    }

    public void TimerStop()
    {
        timeToFinish = -1;
    }

    float timeToFinish;
}
