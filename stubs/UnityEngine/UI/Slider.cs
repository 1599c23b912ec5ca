// Stand-in for Unity's UnityEngine.UI.Slider (engine), written from the game's calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Holds the value set; onValueChanged fires when it changes.</summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float m_Value;

        public SliderEvent onValueChanged { get; } = new SliderEvent();

        public float value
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
