// Stand-in for Unity's UnityEngine.CanvasGroup (engine), written from the game's calls.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
