/*
 * Starts an AudioSource, faded or plain, on the loading events chosen in the base settings, and
 * fades or stops it on deactivation.
 */
using UnityEngine;

public class ActivatableSound : ActivatableObject {

	#region Inspector: Variables
	[SerializeField]
	AudioSource activatableAudio;
	[SerializeField]
	public bool smoothFade = true;
	#endregion
	#region Mono: Methods
	/// <summary>
	/// An inactive object waits to activate and an active one waits to deactivate; with
	/// ignoreInitialState it waits for both.
	/// </summary>
	protected override void Awake ()
	{
		if(ignoreInitialState)
		{
			SwitchActivateListener(true);
			SwitchDeActivateListener(true);
		}
		else if(gameObject.activeSelf)
		{
			SwitchActivateListener(false);
			SwitchDeActivateListener(true);
		}
		else{
			SwitchActivateListener(true);
			SwitchDeActivateListener(false);
		}

	}
	#endregion
	#region Event: Methods
	protected override void OnActivateObject ()
	{
		// With ignoreInitialState the deactivate listener is already on; the base adds it again.
		SwitchDeActivateListener (false);
		base.OnActivateObject ();
		if(smoothFade)
			StartCoroutine (AuthenticMotion.FadeAudio (activatableAudio, Fade.In, EaseType.QUADRATIC));
		else
			activatableAudio.Play ();
	}

	/// <summary>
	/// Does not call the base, so the GameObject stays active. Both listeners are removed, so no
	/// loading event reactivates it afterwards.
	/// </summary>
	protected override void OnDeactivateObject ()
	{
		SwitchActivateListener (false);
		SwitchDeActivateListener (false);
		if(smoothFade)
			StartCoroutine (AuthenticMotion.FadeAudio (activatableAudio, Fade.Out, EaseType.QUADRATIC));
		else
			activatableAudio.Stop();
	}

	#endregion
	public void DeactivateAudio()
	{
		OnDeactivateObject ();
	}

}
