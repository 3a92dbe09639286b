// Stand-in for the Unity engine (its UI, UnityEngine.UI): Selectable, the base of the UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI control that can be switched off (interactable), alone or through the CanvasGroups above it.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Interactable, and no enabled CanvasGroup above forbids it.</summary>
        public virtual bool IsInteractable() { return interactable && GroupsAllowInteraction(); }

        bool GroupsAllowInteraction()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                    if (group.enabled && !group.interactable) return false;
            return true;
        }
    }
}
