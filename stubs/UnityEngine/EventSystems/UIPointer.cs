// Stand-in for the Unity engine (its event system, UnityEngine.EventSystems): the host's taps on UI objects.
// UIPointer is not a Unity class: it stands for the input module's raycast and dispatch when the target is known.
using System;

namespace UnityEngine.EventSystems
{
    /// <summary>Delivers pointer events to a UI object as the event system does for a tap on it.</summary>
    public static class UIPointer
    {
        /// <summary>
        /// A tap on target: pointer down, pointer up, then click, each sent to the first object from target up
        /// through its parents with an enabled handler for it, to every such handler there. False when nothing handled it.
        /// </summary>
        public static bool Click(GameObject target)
        {
            bool handled = Press(target);
            return Release(target) | handled;
        }

        /// <summary>The pointer goes down on target (and stays down until Release).</summary>
        public static bool Press(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            PointerEventData data = new PointerEventData { position = ScreenPosition(target) };
            return Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }

        /// <summary>The pointer comes up on target: pointer up, then click.</summary>
        public static bool Release(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            PointerEventData data = new PointerEventData { position = ScreenPosition(target) };
            bool handled = Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            handled |= Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            return handled;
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

        /// <summary>The centre of the object on the screen: canvas pixels for an overlay canvas, else through the camera.</summary>
        static Vector2 ScreenPosition(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            Vector3 p = rt != null ? rt.TransformPoint(rt.rect.center) : go.transform.position;
            Canvas[] canvases = go.GetComponentsInParent<Canvas>(true);
            Canvas root = canvases.Length > 0 ? canvases[canvases.Length - 1] : null;
            if (root != null && root.renderMode == RenderMode.ScreenSpaceOverlay) return p;
            Camera cam = root != null && root.worldCamera != null ? root.worldCamera : Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(p) : Vector2.zero;
        }
    }
}
