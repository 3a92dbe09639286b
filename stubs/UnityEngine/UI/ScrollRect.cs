// Stand-in for the Unity engine (its UI, UnityEngine.UI): ScrollRect, a view that scrolls its content.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Scrolls content inside its own rect (the viewport). A normalized position runs from 0 (content's bottom or left
    /// edge at the viewport's) to 1 (top or right edge at the viewport's) over the part of the content larger than the
    /// viewport. onValueChanged reports normalizedPosition whenever the content moves, when set here or moved directly.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [NonSerialized] Vector3 m_lastPosition;
        [NonSerialized] bool m_tracking;

        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { Move(1, value); CheckMoved(); }
        }

        void OnEnable()
        {
            m_tracking = content != null;
            if (m_tracking) m_lastPosition = content.localPosition;
        }

        void OnDisable() { m_tracking = false; }

        void LateUpdate() { CheckMoved(); }

        /// <summary>Raises onValueChanged when the content has moved since it was last seen.</summary>
        void CheckMoved()
        {
            if (content == null) return;
            Vector3 now = content.localPosition;
            bool moved = m_tracking && now != m_lastPosition;
            m_lastPosition = now;
            m_tracking = isActiveAndEnabled;
            if (moved) onValueChanged.Invoke(normalizedPosition);
        }

        float GetNormalized(int axis)
        {
            if (content == null) return 0;
            Rect view = ((RectTransform)transform).rect, c = ContentRect();
            float hidden = c.size[axis] - view.size[axis];
            return hidden > 0 ? (view.min[axis] - c.min[axis]) / hidden : 0;
        }

        void Move(int axis, float value)
        {
            if (content == null) return;
            Rect view = ((RectTransform)transform).rect, c = ContentRect();
            float hidden = c.size[axis] - view.size[axis];
            if (hidden <= 0) return;
            Vector3 delta = Vector3.zero;
            delta[axis] = view.min[axis] - value * hidden - c.min[axis];
            content.position += transform.TransformVector(delta);
        }

        /// <summary>The content's rect in this object's local space.</summary>
        Rect ContentRect()
        {
            Vector3[] corners = new Vector3[4];
            content.GetWorldCorners(corners);
            Vector2 min = transform.InverseTransformPoint(corners[0]), max = min;
            for (int i = 1; i < 4; i++)
            {
                Vector2 p = transform.InverseTransformPoint(corners[i]);
                min = Vector2.Min(min, p);
                max = Vector2.Max(max, p);
            }
            return new Rect(min, max - min);
        }
    }
}
