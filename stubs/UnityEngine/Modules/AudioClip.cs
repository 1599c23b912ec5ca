// Stand-in for Unity's UnityEngine.AudioClip (engine), written from the game's calls.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
