// Stand-in for Unity's UnityEngine.UI.Text (engine), written from the game's calls.
namespace UnityEngine.UI
{
    /// <summary>A label: holds the string it shows.</summary>
    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
