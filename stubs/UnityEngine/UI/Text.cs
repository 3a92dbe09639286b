// Stand-in for the Unity engine (its UI, UnityEngine.UI): Text, a UI label. The string is stored, not drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI label.</summary>
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}
