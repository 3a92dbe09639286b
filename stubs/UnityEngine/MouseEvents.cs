// Stand-in for the Unity engine (UnityEngine): the mouse messages (OnMouseDown, OnMouseDrag, OnMouseUp,
// OnMouseUpAsButton, OnMouseEnter, OnMouseOver, OnMouseExit) sent to the object whose 2D collider is under the pointer.
namespace UnityEngine
{
    public static partial class Engine
    {
        static Collider2D s_mouseOver, s_mousePressed;

        /// <summary>
        /// Each frame before Update: finds the collider under the mouse (through Camera.main; not on layer 2 "Ignore
        /// Raycast"; the nearest the camera, then the newest) and sends the messages for the pointer and the left button.
        /// </summary>
        static partial void DispatchMouse()
        {
            Camera cam = Camera.main;
            Collider2D over = cam != null ? Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition), Physics2D.DefaultRaycastLayers) : null;
            if (!ReferenceEquals(over, s_mouseOver))
            {
                if (s_mouseOver != null) SendMessage(s_mouseOver.m_gameObject, "OnMouseExit", null);
                s_mouseOver = over;
                if (over != null) SendMessage(over.m_gameObject, "OnMouseEnter", null);
            }
            if (over != null) SendMessage(over.m_gameObject, "OnMouseOver", null);

            if (Input.GetMouseButtonDown(0))
            {
                s_mousePressed = over;
                if (over != null) SendMessage(over.m_gameObject, "OnMouseDown", null);
            }
            else if (Input.GetMouseButton(0))
            {
                if (s_mousePressed != null) SendMessage(s_mousePressed.m_gameObject, "OnMouseDrag", null);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                Collider2D pressed = s_mousePressed;
                s_mousePressed = null;
                if (pressed == null) return;
                SendMessage(pressed.m_gameObject, "OnMouseUp", null);
                if (ReferenceEquals(pressed, over)) SendMessage(pressed.m_gameObject, "OnMouseUpAsButton", null);
            }
        }
    }
}
