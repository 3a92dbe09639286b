// Stand-in for the Unity engine (UnityEngine): the UI canvas components. Nothing is drawn; they store their values,
// and CanvasGroup's interactable is honoured by Selectable.IsInteractable.
namespace UnityEngine
{
    /// <summary>The root of a UI (an overlay: its RectTransforms are in screen pixels).</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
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
