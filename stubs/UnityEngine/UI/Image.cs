// Stand-in for the Unity engine (its UI, UnityEngine.UI): Image, a UI picture. Its values are stored, not drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI picture: a sprite, tinted by color, shown up to fillAmount.</summary>
    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>The shown part, 0 to 1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
