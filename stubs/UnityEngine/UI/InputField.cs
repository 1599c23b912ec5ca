// Stand-in for Unity's UnityEngine.UI.InputField (engine), written from the game's calls.
namespace UnityEngine.UI
{
    /// <summary>Holds the text typed or set.</summary>
    public class InputField : Selectable
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
