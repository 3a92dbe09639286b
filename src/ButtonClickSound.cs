using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// Attach this script as a parent of a UI Button to have it emit a sound when it is clicked.
[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    AudioSourceTemplate m_buttonDownSound;

    AudioSource m_audioSource;

    private void Start()
    {
        // Created in Start, so a press before then plays nothing.
        m_audioSource = AudioManager.Instance.InstantiateSFX(m_buttonDownSound, gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Plays on pointer down, not on click, and only while interactable.
        if (!GetComponent<Button>().interactable)
            return;

        if (m_audioSource != null)
        {
            m_audioSource.Play();
        }
    }
}
