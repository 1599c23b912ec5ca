// Stand-in for Unity's legacy UnityEngine.Animation (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>No clips run here.</summary>
    public class Animation : Behaviour
    {
        public bool Play() { return true; }

        public void Stop() { }
    }
}
