// Stand-in for Unity's UnityEngine.UI.Image (engine), written from the game's calls.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        /// <summary>Sizes the RectTransform to the sprite's size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null)
                ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }
}
