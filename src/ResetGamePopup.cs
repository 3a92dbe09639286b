/*
 * Resets the player's saved game once a button has been held for three seconds of real time.
 * StartedHoldingButton records the start time, CancelHoldingButton stops the countdown, and
 * enabling the popup clears any hold. Update then wipes PlayerPrefs, logs out of Facebook, creates
 * a new profile, hides the canvas and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ResetGamePopup : MonoBehaviour
{
    private bool m_holdingReset;
    private float m_holdingFor;

    void Update()
    {
        if (m_holdingReset)
        {
            // Real time ignores Time.timeScale, so the hold still counts while the game is paused.
            if (Time.realtimeSinceStartup - m_holdingFor >= 3f)
            {
                PlayerPrefs.DeleteAll();
                FB.LogOut();
                UserManager.CreateNewPlayerProfile();
                // The store's balance and the language shown follow the fresh profile.
                Unibiller.DebitBalance("Candy", Unibiller.GetCurrencyBalance("Candy"));
                I2.Loc.LocalizationManager.CurrentLanguage = UserManager.PlayerInfo.Language;
                PopupCanvasManager.Instance.HideCanvas();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                // Cleared so the reset runs only once per hold.
                m_holdingReset = false;
            }
        }
    }

    void OnEnable()
    {
        m_holdingReset = false;
    }

    public void StartedHoldingButton()
    {
        m_holdingFor = Time.realtimeSinceStartup;
        m_holdingReset = true;
    }

    public void CancelHoldingButton()
    {
        m_holdingReset = false;
    }
}
