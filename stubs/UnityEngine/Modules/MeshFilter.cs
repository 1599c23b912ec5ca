// Stand-in for Unity's UnityEngine.MeshFilter (engine), written from the game's calls.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
    }
}
