/*
 * Returns to a set scene. Back raises a static event, waits, then resets the game and loads
 * previousScene. InGameBack quits the level before doing the same.
 */
using UnityEngine;
using System.Collections;

public class ButtonBack : MonoBehaviour {
    
    public delegate void GeneralDelegate();

    [SerializeField]
	public string 	previousScene;

    public static event GeneralDelegate OnBackPressed;

	public void Back(){
        // With subscribers, the one-second wait lets their response show before the scene changes.
        // With none, the switch happens without a real delay.
        if (OnBackPressed != null) {
            OnBackPressed();
            StartCoroutine (GoBack (1.0f));
        } else {
            StartCoroutine (GoBack (0));
        }
	}

    public void InGameBack() {
        LevelManager.Instance.LevelQuit();
        Back();
    }

    IEnumerator GoBack(float inWaitFor)
    {
        yield return new WaitForSeconds(inWaitFor);
        LevelManager.Instance.ResetGame ();
        LoadingManager.Instance.SwitchToScene(previousScene);
    }
}
