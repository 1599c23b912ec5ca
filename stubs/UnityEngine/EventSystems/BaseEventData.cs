// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData (engine), written from the game's calls.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
}
