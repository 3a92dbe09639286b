/*
 * Restarts play: Restart notifies OnRestartPressed subscribers and waits one second, or waits
 * nothing without subscribers, then stops and resets the level, loads the next scene and clears
 * the team.
 */
using System.Collections;
using UnityEngine;

public class ButtonRestart : MonoBehaviour
{
    [SerializeField]
    private Menu menu;

    public delegate void GeneralDelegate();
    public static event GeneralDelegate OnRestartPressed;

    public void Restart()
    {
        if (OnRestartPressed != null) {
            OnRestartPressed();
            StartCoroutine(Restart(1f));
        }else {
            StartCoroutine(Restart(0));
        }
        
    }

    IEnumerator Restart(float inWaitFor) {
        yield return new WaitForSeconds(inWaitFor);

        LevelManager.Instance.Stop();
        LevelManager.Instance.ResetGame();

        // With zero lives the player goes back to the level menu instead of replaying.
        if (LivesSystem.Instance.m_currentLives > 0) {
            LoadingManager.Instance.SwitchToScene("game", false);
        } else {
            LoadingManager.Instance.SwitchToScene("Level_Menu", false);
        }

        LevelManager.Instance.Team.Clear(); //Solving a bug reported
    }
}
