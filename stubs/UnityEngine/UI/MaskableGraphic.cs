// Stand-in for Unity's UnityEngine.UI.MaskableGraphic (engine), written from the game's calls.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
