// Stand-in for the Unity engine (UnityEngine): the UI canvas components. Nothing is drawn; they store their values,
// CanvasGroup's interactable is honoured by Selectable.IsInteractable, and its blocksRaycasts by UIPointer.
namespace UnityEngine
{
    /// <summary>The root of a UI (an overlay: its RectTransforms are in screen pixels).</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        /// <summary>Canvases with a higher order are drawn over the others.</summary>
        public int sortingOrder { get; set; }
    }

    /// <summary>Settings for a UI object and everything below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>What draws a UI graphic; here only a marker component.</summary>
    public sealed class CanvasRenderer : Component { }
}
