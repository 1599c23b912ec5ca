// Stand-in for Unity's UnityEngine.UI.Dropdown (engine), written from the game's calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Holds the chosen index; onValueChanged fires when the index changes.</summary>
    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }

        private int m_Value;

        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                    return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
