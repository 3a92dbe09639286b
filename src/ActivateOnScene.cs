/*
 * Shows a HUD sprite after a delay in one named scene. Update reveals it once the time arrives,
 * fading it in, enabling extra objects and pausing TimeManager. DisableObjects undoes those steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivateOnScene : MonoBehaviour {
	[SerializeField]
	private string m_sceneName;
	[SerializeField]
	private GameObject m_target;
	[SerializeField]
	private string m_functionName;
	[SerializeField]
	private float m_activationDelay;

	[SerializeField]
	private GameObject[] activatedObjects;

	/// <summary>
	/// This is scaled Time.time. For example, Start at 2.0 s with a 1.5 s delay gives 3.5.
	/// </summary>
	private float activateAt;
	/// <summary>
	/// This is also true when the scene name does not match, so Update never reveals the object in
	/// that case.
	/// </summary>
	private bool activated = false;

	private SpriteRenderer HUDPanel;

	void Start () 
	{
		HUDPanel = gameObject.GetComponent<SpriteRenderer> ();

		if (!SceneManager.GetActiveScene ().name.Equals (m_sceneName)) {
			gameObject.SetActive(false);
			activated = true;
		}
		else
		{
			activateAt = Time.time + m_activationDelay;
			activated = false;
		}

	}

	void UpdateHUDAlpha(float alpha)
	{
		if (HUDPanel) {
			// Forces RGB to white, replacing any tint; only alpha follows the tween.
			HUDPanel.color = new Color(1f, 1f, 1f, alpha);
		}
	}

	void Update()
	{
		if(!activated && Time.time > activateAt)
		{
			gameObject.SetActive (true);

			// iTween calls UpdateHUDAlpha by name with values from 0 to 1 over 0.8 s, ignoring
			// time scale so the fade runs while paused.
			iTween.ValueTo(gameObject, iTween.Hash("from",  0.0f, "to", 1.0f, "time", 0.8f, "onupdate", "UpdateHUDAlpha", "ignoretimescale", true));

			for(int i = 0; i < activatedObjects.Length; i++)
			{
				activatedObjects[i].SetActive(true);
			}

			TimeManager.Instance.Pause( this );
			activated = true;
		}
	}

	public void DisableObjects()
	{
		if(activated)
		{
			for(int i = 0; i < activatedObjects.Length; i++)
			{
				activatedObjects[i].SetActive(false);
			}

			TimeManager.Instance.UnPause( this, TimeManager.PauseMode.INSTANT );

			iTween.ValueTo(gameObject, iTween.Hash("from",  1.0f, "to", 0.0f, "time", 0.8f, "onupdate", "UpdateHUDAlpha", "ignoretimescale", true));
		}
	}
}
