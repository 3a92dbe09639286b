/*
 * Jumps straight to the Level_Menu scene whenever exactly five fingers touch the screen, checked
 * every frame.
 */
using UnityEngine;

public class SkipIntro : MonoBehaviour {

    void Update() {
        if (Input.touchCount == 5) {
            LoadingManager.Instance.SwitchToScene("Level_Menu", false);
        }
    }

}
