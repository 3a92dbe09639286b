// Stand-in for the Unity engine (UnityEngine): the UI canvas components. Nothing is drawn; they store their values,
// and CanvasGroup's interactable is honoured by Selectable.IsInteractable.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>The root of a UI. With ScreenSpaceOverlay its RectTransforms are in screen pixels.</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    /// <summary>Settings for a UI object and everything below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>What draws a UI graphic; here only a marker component.</summary>
    public sealed class CanvasRenderer : Component { }
}
