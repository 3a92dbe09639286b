/*
 * Pause button that pauses TimeManager with itself as owner, hides itself, and shows the ad
 * controller and a pause interstitial; a second Pause call resumes with a countdown. It hides
 * itself on any TimeManager pause, reappears on unpause, and destroys itself when the level ends.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_adController;

	private bool m_paused;
	
	void Start()
	{
		TimeManager.OnPause += OnPause;
		TimeManager.OnUnpause += OnUnpause;
		LevelManager.Instance.GameEnded += OnGameEnd;

		m_paused = false;
	}
	
	void OnDestroy()
	{
		TimeManager.OnPause -= OnPause;
		TimeManager.OnUnpause -= OnUnpause;
		LevelManager.Instance.GameEnded -= OnGameEnd;

		// Releases this owner's pause instantly so that TimeManager does not stay paused once the
		// button is gone.
		if (m_paused) {
			TimeManager.Instance.UnPause (this, TimeManager.PauseMode.INSTANT);
		}
	}

	void OnEnable()
	{
		m_adController.SetActive (false);
	}

	void OnDisable()
	{
	}

	void OnGameEnd(bool inHasWon)
	{
		Destroy (this.gameObject);
	}

	void OnPause()
	{
		gameObject.SetActive (false);
	}

	void OnUnpause()
	{
		gameObject.SetActive (true);
	}
	
	public void Pause()
	{
		if (m_paused) {
			DoUnpause();
		} else {
			DoPause();
		}
	}
	
	private void DoPause()
	{
		TimeManager.Instance.Pause (this);
		gameObject.SetActive(false);
		m_paused = true;
		m_adController.SetActive (true);

		AdManager.Instance.ShowStaticInterstitial (AdLocation.Pause);
	}
	
	private void DoUnpause()
	{
		TimeManager.Instance.UnPause (this, TimeManager.PauseMode.COUNTDOWN);
		m_paused = false;
	}
}
