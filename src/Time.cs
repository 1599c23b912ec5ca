/*
 * Shadows UnityEngine.Time, so project code that calls Time reaches static properties that forward
 * each value to the engine's clock.
 */
using UnityEngine;

public class Time
{
    /// <summary>
    /// The only writable property. Setting it changes the engine's global time scale, which scales
    /// deltaTime and time but not the unscaled values.
    /// </summary>
    public static float timeScale
    {
        get
        {
            return UnityEngine.Time.timeScale;
        }
        set
        {
            UnityEngine.Time.timeScale = value;
        }
    }
    public static float deltaTime
    {
        get
        {
            return UnityEngine.Time.deltaTime;
        }
    }
    public static float fixedDeltaTime
    {
        get
        {
            return UnityEngine.Time.fixedDeltaTime;
        }
    }
    public static float unscaledDeltaTime
    {
        get
        {
            return UnityEngine.Time.unscaledDeltaTime;
        }
    }
    public static float time
    {
        get
        {
            return UnityEngine.Time.time;
        }
    }
    public static float unscaledTime
    {
        get
        {
            return UnityEngine.Time.unscaledTime;
        }
    }
    /// <summary>
    /// Counts real seconds since startup, unaffected by timeScale.
    /// </summary>
    public static float realtimeSinceStartup
    {
        get
        {
            return UnityEngine.Time.realtimeSinceStartup;
        }
    }
    public static int frameCount
    {
        get
        {
            return UnityEngine.Time.frameCount;
        }
    }
    /// <summary>
    /// The cap Unity applies to any single frame's deltaTime.
    /// </summary>
    public static float maximumDeltaTime
    {
        get
        {
            return UnityEngine.Time.maximumDeltaTime;
        }
    }
}
