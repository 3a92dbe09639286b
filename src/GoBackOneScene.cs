/*
 * On Escape, which Unity also raises for Android's back button, loads LoadingManager.lastScene.
 */
using UnityEngine;

public class GoBackOneScene : MonoBehaviour 
{
	void Start () {
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			LoadingManager.Instance.SwitchToScene (LoadingManager.lastScene);
		}
	}
}
