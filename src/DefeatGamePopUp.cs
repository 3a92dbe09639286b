/*
 * Shows the defeat popup when the level manager's GameEnded event reports a loss, by setting the
 * animator's Show flag. OnShowCompleted stops the game music in favour of the defeat jingle, when
 * a jingle is set, and enables the ad control; Hide clears both again.
 */
using UnityEngine;

public class DefeatGamePopUp : MonoBehaviour
{
    [SerializeField] private Animator m_animator = null;
    [SerializeField] private ActivatableSound GameMusic = null;
    [SerializeField] private GameObject buttonPause = null;
    [SerializeField] public AudioSource DefeatJingle = null;
    [SerializeField] private GameObject m_adControl;

    void Start()
    {
        LevelManager.Instance.GameEnded += OnGameEnd;
    }

    private void OnDestroy()
    {
        // Unsubscribes so the level manager stops calling this popup once it is destroyed.
        LevelManager.Instance.GameEnded -= OnGameEnd;
    }

    private void OnGameEnd(bool hasWon)
    {
        if (!hasWon) {
            Show();
        }
    }

    private void OnShowCompleted()
    {
        if (DefeatJingle != null) {
            if (GameMusic != null) {
                GameMusic.DeactivateAudio();
            }
            DefeatJingle.Play();
        }

        m_adControl.SetActive(true);
    }

    private void Show()
    {
        m_animator.SetBool("Show", true);
    }

    private void Hide()
    {
        m_animator.SetBool("Show", false);
        m_adControl.SetActive(false);
    }
}
