// Stand-in for Unity's UnityEngine.Renderer and MeshRenderer (engine), written from the game's calls.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public class MeshRenderer : Renderer { }
}
