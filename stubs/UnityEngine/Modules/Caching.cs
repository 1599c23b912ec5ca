// Stand-in for Unity's UnityEngine.Caching (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>No download cache here: always ready, clearing succeeds.</summary>
    public static class Caching
    {
        public static bool ready { get { return true; } }

        public static bool ClearCache() { return true; }
    }
}
