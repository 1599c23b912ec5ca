// Stand-in for the AppMetrica analytics SDK (AppMetrica), written from the game's calls.
using System.Collections.Generic;

/// <summary>
/// Keeps every reported event in memory, in order: its name and its localLog flag.
/// </summary>
public class AppMetrica
{
    public static readonly List<KeyValuePair<string, bool>> Events = new List<KeyValuePair<string, bool>>();

    public static void LoggedEvent(string eventName, bool localLog)
    {
        Events.Add(new KeyValuePair<string, bool>(eventName, localLog));
    }
}
