// Stand-in for Unity's UnityEngine.UI.Button (engine), written from the game's calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>onClick is a real event: whoever presses the button invokes it.</summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}
