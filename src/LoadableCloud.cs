/*
 * Animates a cloud sprite across scene transitions, driven by the static LoadingManager events.
 * Before a scene is entered it restores its colour, fades in, then eases from its start position
 * toward (endX, endY, endZ). Before a scene is exited it eases back, detaches and survives the
 * load. On the next scene entry it eases away again, fades to clear and destroys itself. Each
 * stage unsubscribes its own handler, and the exit stage subscribes the removal handler. A cloud
 * that is inactive when one of its handlers fires is destroyed instead.
 */
using UnityEngine;
using System.Collections;

public class LoadableCloud : MonoBehaviour {
	#region Inspector: Variables

	[SerializeField]
	public float endX = 0f;
	[SerializeField]
	public float endY = 0f;
	[SerializeField]
	public float endZ = 0f;
	[SerializeField]
	public float StartDelay = 0f;
	[SerializeField]
	public float fadeFromAlpha = 0f;
	
	[SerializeField]
	public bool fadeIn = true;
	
	[SerializeField]
	public bool fadeOut = true;
	
	[SerializeField]
	public bool shiftIn = true;

	[SerializeField]
	public bool shiftOut = true;
	
	[SerializeField]
	public float FadeTime = 1f;
	
	[SerializeField]
	public float fadeToAlpha= 1f;
	
	[SerializeField]
	public float ShiftTime = 1f;
	
	[SerializeField]
	public AudioSource StartAudio;
	
	[SerializeField]
	public AudioSource EndAudio;

	#endregion
	#region Attributes
	private SpriteRenderer sprite;
	/// <summary>
	/// Captured in Awake. LoadCloud eases from this position, and UnloadCloud overwrites it with
	/// the detached position.
	/// </summary>
	private Color originalObjectColor = Color.white;
	private Vector3 originalObjectPosition = Vector3.zero;
	#endregion
	#region Mono: Methnods/
	void Awake ()
	{
		sprite = GetComponent<SpriteRenderer> ();
		LoadingManager.BeforeEnteringScene += CreateClouds;
		LoadingManager.BeforeExitingScene += PrepareClouds;
		originalObjectColor = sprite.color;
		originalObjectPosition = transform.localPosition;
		// Keeps RGB and starts at fadeFromAlpha until CreateClouds restores the saved colour.
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, fadeFromAlpha);
	}

	/// <summary>
	/// A cloud destroyed before it has left (inactive when a scene is entered, or unloaded with a
	/// scene that was not exited) drops the handlers it may still hold on the static events.
	/// </summary>
	void OnDestroy ()
	{
		LoadingManager.BeforeEnteringScene -= CreateClouds;
		LoadingManager.BeforeExitingScene -= PrepareClouds;
		LoadingManager.BeforeEnteringScene -= RemoveClouds;
	}
	#endregion

	#region Methods
	void CreateClouds ()
	{
		// Restores the saved colour before LoadCloud reads sprite.color for its RGB.
		sprite.color = originalObjectColor;
		if (gameObject.activeSelf)
		{
			StartCoroutine (LoadCloud ());
		}
		else
		{
			Destroy (gameObject);
		}
	}


	void PrepareClouds ()
	{
		if (gameObject.activeSelf)
		{
			StartCoroutine (PreUnloadCloud ());
		}
		else
		{
			Destroy (gameObject);
		}
	}

	void RemoveClouds ()
	{
		if (gameObject.activeSelf)
		{
			StartCoroutine (UnloadCloud ());
		}
		else
		{
			Destroy (gameObject);
		}
	}
	#endregion

	#region Co-Routines
	IEnumerator LoadCloud ()
	{

		float timer = 0f;
		// The timer starts one frame in, so the first fade step is not zero. Unscaled time keeps
		// clouds animating while timeScale is 0.
		timer += Time.unscaledDeltaTime;
		Color objectColor = sprite.color;
		Color FadeFromColor = new Color (sprite.color.r, sprite.color.g, sprite.color.b, fadeFromAlpha);
		Color FadeToColor = new Color (sprite.color.r, sprite.color.g, sprite.color.b, fadeToAlpha);
		if (StartDelay > 0)
		{
			sprite.color = FadeFromColor;
			// Holds the fade-from colour for StartDelay seconds, then restores the full colour;
			// the fade below restarts from FadeFromColor.
			while (timer < StartDelay)
			{
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
			sprite.color = objectColor;
		}
		if (StartAudio != null)
		{
			StartAudio.Play ();
		}
		if (FadeTime > 0 && fadeIn)
		{
			timer = 0f;
			timer += Time.unscaledDeltaTime;
			while (timer < FadeTime)
			{
				// For example, with FadeTime 1 at 50 fps the alpha steps by 0.02 per frame, and
				// the assignment after the loop snaps to fadeToAlpha.
				sprite.color = Color.Lerp (FadeFromColor, FadeToColor, timer / FadeTime);
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		sprite.color = FadeToColor;
		timer = 0f;
		timer += Time.unscaledDeltaTime;
		// Removed only after the fade, so a later BeforeEnteringScene does not start a second
		// load.
		LoadingManager.BeforeEnteringScene -= CreateClouds;
		if (ShiftTime > 0 && shiftIn)
		{
			while (timer < ShiftTime)
			{
				// Ease gets the start value and the change (end minus start). The position is set
				// only inside the loop, at the last timer value below ShiftTime.
				float xVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.x, endX - originalObjectPosition.x, ShiftTime, EaseType.CIRCULAR);
				float yVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.y, endY - originalObjectPosition.y, ShiftTime, EaseType.CIRCULAR);
				float zVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.z, endZ - originalObjectPosition.z, ShiftTime, EaseType.CIRCULAR);
				transform.localPosition = new Vector3 (xVal, yVal, zVal);
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
	}
	IEnumerator PreUnloadCloud ()
	{
		
		float timer = 0f;
		if (EndAudio != null)
		{
			EndAudio.Play ();
		}
		if (ShiftTime > 0 && shiftOut)
		{
			while (timer < ShiftTime)
			{
				float xVal = (float)AuthenticMotion.Ease (timer, endX, originalObjectPosition.x - endX, ShiftTime, EaseType.CIRCULAR);
				float yVal = (float)AuthenticMotion.Ease (timer, endY, originalObjectPosition.y - endY, ShiftTime, EaseType.CIRCULAR);
				float zVal = (float)AuthenticMotion.Ease (timer, endZ, originalObjectPosition.z - endZ, ShiftTime, EaseType.CIRCULAR);
				transform.localPosition = new Vector3 (xVal, yVal, zVal);
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		// Unparenting turns the local position into a world position. The difference is subtracted
		// from the end targets as a plain translation. For example, local x 2 under a parent at x
		// 5 becomes 7, the shift is −5, and endX grows by 5.
		Vector3 localToGlobalShift = transform.localPosition;
		transform.parent = null;
		// Keeps the cloud through the load so RemoveClouds can animate it in the next scene.
		DontDestroyOnLoad (gameObject);
		localToGlobalShift = new Vector3(localToGlobalShift.x - transform.localPosition.x, localToGlobalShift.y - transform.localPosition.y, localToGlobalShift.z - transform.localPosition.z);
		endX -= localToGlobalShift.x;	
		endY -= localToGlobalShift.y;
		endZ -= localToGlobalShift.z;
		LoadingManager.BeforeExitingScene -= PrepareClouds;
		// Hands off from the exit stage to the removal stage on the next BeforeEnteringScene.
		LoadingManager.BeforeEnteringScene += RemoveClouds;
	}
	
	IEnumerator UnloadCloud ()
	{
		LoadingManager.BeforeEnteringScene -= RemoveClouds;
		// Eases from the detached position to the adjusted end; this leg is gated by shiftIn, not
		// shiftOut.
		originalObjectPosition = gameObject.transform.localPosition;
		float timer = 0f;
		if (ShiftTime > 0 && shiftIn)
		{
			while (timer < ShiftTime)
			{
				float xVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.x, endX - originalObjectPosition.x, ShiftTime, EaseType.CIRCULAR);
				float yVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.y, endY - originalObjectPosition.y, ShiftTime, EaseType.CIRCULAR);
				float zVal = (float)AuthenticMotion.Ease (timer, originalObjectPosition.z, endZ - originalObjectPosition.z, ShiftTime, EaseType.CIRCULAR);
				transform.localPosition = new Vector3 (xVal, yVal, zVal);
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		
		Color objectColor = sprite.color;
		if (FadeTime > 0 && fadeOut)
		{
			timer = 0f;
			timer += Time.unscaledDeltaTime;
			while (timer < FadeTime)
			{
				// Color.clear is transparent black, so RGB darkens along with alpha before
				// Destroy.
				sprite.color = Color.Lerp (objectColor, Color.clear, timer / FadeTime);
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		sprite.color = Color.clear;
		Destroy (gameObject);
	}
	#endregion
}
