// Stand-in for the Unity engine (its event system, UnityEngine.EventSystems): UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems
{
    /// <summary>The base of every UI component.</summary>
    public abstract class UIBehaviour : MonoBehaviour { }
}
