// Stand-in for Unity's UnityEngine.AnimationClip (engine), written from the game's calls.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
