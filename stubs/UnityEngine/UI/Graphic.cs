// Stand-in for the Unity engine (its UI, UnityEngine.UI): Graphic and MaskableGraphic, the base of what a UI shows.
// Nothing is drawn; the values are stored.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Something a UI shows: a color (white by default) and whether taps can hit it.</summary>
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic { }
}
