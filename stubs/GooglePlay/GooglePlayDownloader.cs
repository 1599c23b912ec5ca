// Stand-in for the Google Play OBB downloader plug-in's GooglePlayDownloader, written from the game's calls.
using System.IO;
using UnityEngine;

/// <summary>
/// No store here: the expansion files are looked for in persistentDataPath and nothing is
/// downloaded.
/// </summary>
public class GooglePlayDownloader
{
    public static string GetExpansionFilePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// The path of main.obb in the given folder, or null when it is not there.
    /// </summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        string path = Path.Combine(expansionFilePath, "main.obb");
        return File.Exists(path) ? path : null;
    }

    public static void FetchOBB()
    {
    }
}
