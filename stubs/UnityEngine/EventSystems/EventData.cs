// Stand-in for the Unity engine (its event system, UnityEngine.EventSystems): the data passed to event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    /// <summary>A pointer (touch or mouse) event.</summary>
    public class PointerEventData : BaseEventData
    {
    }
}
