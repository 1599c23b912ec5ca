// Stand-in for Unity's legacy UnityEngine.Animation (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>Keeps whether it plays.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
