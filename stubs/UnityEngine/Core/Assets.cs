// Stand-in for Unity's asset types Texture, Texture2D, Sprite, Material, TextAsset, GUIStyle (engine), written from the game's calls.
namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>
        /// Always 0, as no image data is held; Unity reports the texture's size.
        /// </summary>
        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { }
    }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes) { text = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }

        public string text { get; }
        public override string ToString() { return text; }
    }

    public sealed class GUIStyle { }
}
