/*
 * Lives timer tutorial balloon: destroyed once completed, activated after more stages than the
 * lives system's activation count; GotIt records completion and saves.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimerBalloon : MonoBehaviour {

    private void Awake() {
        if (UserManager.PlayerInfo.CompletedLivesTimerTutorial) {
            Destroy(gameObject);
        }
        if (UserManager.PlayerInfo.CompletedStages > LivesSystem.Instance.CompletedStagesUntilActivation) {
            gameObject.SetActive(true);
        }
    }


    public void GotIt() {
        UserManager.PlayerInfo.CompletedLivesTimerTutorial = true;
        UserManager.SaveGameInfo();
    }
}
