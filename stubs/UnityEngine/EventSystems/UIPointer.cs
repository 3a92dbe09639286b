// Stand-in for the Unity engine (its event system, UnityEngine.EventSystems): the host's taps on UI objects.
// UIPointer is not a Unity class: it stands for the input module's raycast and dispatch when the target is known.
using System;

namespace UnityEngine.EventSystems
{
    /// <summary>Delivers pointer events to a UI object as the event system does for a tap on it.</summary>
    public static class UIPointer
    {
        /// <summary>The pointer goes down on target (and stays down until Release).</summary>
        public static bool Press(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || Blocked(target)) return false;
            PointerEventData data = new PointerEventData();
            return Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }

        /// <summary>The pointer comes up on target: pointer up, then click.</summary>
        public static bool Release(GameObject target)
        {
            if (target == null || !target.activeInHierarchy || Blocked(target)) return false;
            PointerEventData data = new PointerEventData();
            bool handled = Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            handled |= Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            return handled;
        }

        /// <summary>
        /// The raycast stops first on a canvas drawn over the target's (an overlay covers the whole screen) whose
        /// CanvasGroup blocks raycasts.
        /// </summary>
        static bool Blocked(GameObject target)
        {
            Canvas own = target.GetComponentInParent<Canvas>();
            int order = own != null ? own.sortingOrder : 0;
            foreach (CanvasGroup group in Object.FindObjectsOfType<CanvasGroup>())
            {
                Canvas canvas = group.GetComponentInParent<Canvas>();
                if (group.enabled && group.blocksRaycasts && canvas != null && canvas != own && canvas.sortingOrder > order) return true;
            }
            return false;
        }

        static bool Send<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool found = false;
                foreach (T handler in t.gameObject.GetComponents<T>())
                {
                    Behaviour b = handler as Behaviour;
                    if (b != null && !b.isActiveAndEnabled) continue;
                    found = true;
                    try { call(handler); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                if (found) return true;
            }
            return false;
        }
    }
}
