// Stand-in for Unity's UnityEngine.TextMesh (engine), written from the game's calls.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text;
    }
}
