/*
 * Keeps its game object alive across scene loads and, when onlyIfHasChildren is set, destroys it
 * on an active-scene change if it has no children.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontDestroyOnLoad : MonoBehaviour {

	public bool onlyIfHasChildren;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        SceneManager.activeSceneChanged+=SceneChanged;
    }

	void OnDestroy() {
		SceneManager.activeSceneChanged-=SceneChanged;
	}

	void SceneChanged(Scene prev, Scene curr) {
		if ( onlyIfHasChildren && transform.childCount < 1 ) {
			Destroy(gameObject);
		}
	}

}
