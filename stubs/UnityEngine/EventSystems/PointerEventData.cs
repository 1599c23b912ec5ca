// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (engine), written from the game's calls.
namespace UnityEngine.EventSystems
{
    /// <summary>Plain values of one pointer event, set by whoever delivers the event.</summary>
    public class PointerEventData : BaseEventData
    {
        public int pointerId { get; }
        public Vector2 position { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
