/*
 * After a level is won, shows an interstitial ad and raises a static event. It then resets the
 * game and loads the Level_Menu scene.
 */
using UnityEngine;
using System.Collections;

public class ButtonNextLevel : MonoBehaviour {
    public delegate void GeneralDelegate();

    /// <summary>
    /// VictoryGamePopUp sets this to the finished level's only next level, or to null when it has
    /// none or several.
    /// </summary>
    public LevelObject nextLevel;

    public static event GeneralDelegate OnNextLevelPressed;

	public void NextLevel()
    {
        AdManager.Instance.ShowStaticInterstitial(AdLocation.LevelComplete);
        // With subscribers, waits one second so they can finish their display first; otherwise
        // switches without a real delay.
        if (OnNextLevelPressed != null) {
            OnNextLevelPressed();
            StartCoroutine(GoToMap(1f));
        } else {
            StartCoroutine(GoToMap(0));
        }
    }

    IEnumerator GoToMap(float inWait) {
        yield return new WaitForSeconds(inWait);
        LevelManager.Instance.ResetGame ();
        LoadingManager.Instance.SwitchToScene("Level_Menu");
    }
}
