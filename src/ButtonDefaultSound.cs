using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// Attach this script as a parent of a UI Button to have it emit a sound when it is clicked.
[RequireComponent(typeof(Button))]
public class ButtonDefaultSound : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private ButtonSFX m_type;
    [Range(0,1)] [SerializeField] private float m_volume = 1f;

    /// <summary>
    /// Plays on press rather than release. The volume is limited to 0 to 1 in the inspector.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Don't play it if the button isn't interactable!
        if (!GetComponent<Button>().interactable)
            return;

        AudioManager.Instance.PlayButtonSFX(m_type, m_volume);
    }
}
