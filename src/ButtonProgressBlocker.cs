/*
 * Checks in OnEnable, each time the object is enabled, whether Smudge is locked, then blocks
 * either the UI Button or the ButtonChangeScene collider; Awake only caches the two components.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locks a button while Smudge is locked. It uses a UI Button if present, otherwise a
/// ButtonChangeScene's collider and sprite.
/// </summary>
public class ButtonProgressBlocker : MonoBehaviour {

    [SerializeField]
    private Sprite m_disabledSprite;

    ButtonChangeScene m_button;
    Button m_newButton;
    // Use this for initialization

    void Awake()
    {
        m_newButton = gameObject.GetComponent<Button>();
        // m_button is not serialized, so it is still null here and is always looked up.
        if (m_button == null)
        {
            m_button = gameObject.GetComponent<ButtonChangeScene>();
        }
    }

    void OnEnable()
    {
        bool unlocked = true;
        switch (UserManager.PlayerInfo.Characters.Smudge)
        {
            case (int)t_CharacterStatus.LOCKED:
                unlocked = false;
                break;
            default:
                unlocked = true;
                break;
        }

        // The UI path only ever blocks: a locked Smudge with no disabled sprite leaves the button
        // interactable, and nothing here sets interactable back to true.
        if (m_newButton)
        {
            if (!unlocked && m_disabledSprite != null)
            {
                m_newButton.interactable = false;
                m_newButton.gameObject.GetComponent<Image>().sprite = m_disabledSprite;
            }
        }
        else
        {
            if (unlocked)
            {
                m_button.gameObject.GetComponent<CircleCollider2D>().enabled = true;
            }
            else
            {
                m_button.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                m_button.gameObject.GetComponent<SpriteRenderer>().sprite = m_disabledSprite;
            }
        }
    }
}
