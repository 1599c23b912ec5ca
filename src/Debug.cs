/*
 * Replaces UnityEngine.Debug for project code and forwards to the engine logger. Log can also show
 * a message on screen through MSGR.Message. LogError pauses the editor with Debug.Break, while
 * LogErrorWOPause does not.
 */
using UnityEngine;

public class Debug
{
    public static void LogException(System.Exception ex)
    {
        LogError(ex.Message);
    }

    /// <summary>
    /// Warnings are routed through Log, so they appear as plain log entries.
    /// </summary>
    public static void LogWarning(string msg)
    {
        Log(msg);
    }

    public static void Log(string msg, bool throwToScreen = false, Object sender = null)
    {
        if (sender != null)
        {
            UnityEngine.Debug.Log(msg, sender);
        }
        else
        {
            UnityEngine.Debug.Log(msg);
        }
        if (throwToScreen)
            MSGR.Message(msg);
    }

    public static void LogError(object _msg)
    {
        LogError(_msg.ToString());
    }

    public static void LogError(string msg, bool throwToScreen = false)
    {
        UnityEngine.Debug.LogError(msg);
        UnityEngine.Debug.Break();
    }

    public static void LogErrorWOPause(string msg, bool throwToScreen = false)
    {
        UnityEngine.Debug.LogError(msg);
    }

    /// <summary>
    /// Draws one segment per consecutive pair, so four corners give three lines and fewer than two
    /// corners draw nothing.
    /// </summary>
    public static void DrawPolyLine(Vector3[] corners, Color _color)
    {
        if (corners.Length < 2)
        {
            return;
        }

        for (int i = 1; i < corners.Length; ++i)
        {
            UnityEngine.Debug.DrawLine(corners[i - 1], corners[i], _color);
        }
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f)
    {
        UnityEngine.Debug.DrawRay(start, dir, color, duration);
    }
}
