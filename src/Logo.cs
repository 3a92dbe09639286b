/*
 * Loads m_mainMenuLevelName through LoadingManager when UserManager.PlayerInfo.SawMotionComix is
 * true, otherwise m_motionComixLevelName.
 */
using UnityEngine;

public class Logo : MonoBehaviour {
	[SerializeField]
	string m_motionComixLevelName;
	[SerializeField]
	string m_mainMenuLevelName;

	void LoadNextScene() {
		if( UserManager.PlayerInfo.SawMotionComix )
			LoadingManager.Instance.SwitchToScene( m_mainMenuLevelName , false );
		else
			LoadingManager.Instance.SwitchToScene( m_motionComixLevelName , false );
	}
}
