// Stand-in for Unity's UnityEngine.AudioListener (engine), written from the game's calls.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
