// Stand-in for Unity's UnityEngine.Canvas (engine), written from the game's calls.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
