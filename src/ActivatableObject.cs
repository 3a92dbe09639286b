/*
 * Shows and hides its GameObject at chosen points of scene loading by subscribing handlers to the
 * static LoadingManager events. ActivateOnState and DeactivateOnState each pick one event, and the
 * two Switch methods add or remove the matching handler on it. Activating removes the activate
 * listener and arms the deactivate one, and deactivating does the reverse, so the two alternate.
 * The base Awake subscribes nothing, so a subclass has to arm the first listener. OnDestroy
 * removes both so the static events keep no handler for a destroyed object.
 */
using UnityEngine;

public class ActivatableObject : MonoBehaviour {
	#region Inspector: Variables
	/// <summary>
	/// Not read by this class; ActivatableSound uses it to arm both listeners whatever the object's
	/// starting active state.
	/// </summary>
	[SerializeField]
	public bool ignoreInitialState = false;
	[SerializeField]
	public SceneLoadState ActivateOnState = SceneLoadState.PRE_ENTERING_SCENE;
	[SerializeField]
	public SceneLoadState DeactivateOnState = SceneLoadState.PRE_EXITING_SCENE;
	#endregion
	
	#region Mono: Methods
	
	protected virtual void Awake ()
	{
		
	}
	
	#endregion
	#region Event: Methods

	/// <summary>
	/// Re-arms the activate listener so a later event can bring the object back, and removes this
	/// handler so the same event does not call it again.
	/// </summary>
	protected virtual void OnDeactivateObject ()
	{
		gameObject.SetActive (false);
		SwitchActivateListener (true);
		SwitchDeActivateListener (false);
	}
	
	protected virtual void OnActivateObject ()
	{
		gameObject.SetActive (true);
		SwitchActivateListener (false);
		SwitchDeActivateListener (true);
	}
	#endregion
	
	#region Mono: Methods
	
	/// <summary>
	/// Removing a delegate that is not subscribed leaves a C# event unchanged, so both removals can
	/// run whichever listener is armed.
	/// </summary>
	protected virtual void OnDestroy ()
	{
		SwitchActivateListener (false);
		SwitchDeActivateListener (false);
	}
	
	#endregion
	
	#region Methods	
	/// <summary>
	/// Maps ActivateOnState to one LoadingManager event. NONE does nothing, and POST_EXITING_SCENE
	/// has no case here, so it reaches the default branch, which only logs. Adding the same handler
	/// twice makes the event call it twice.
	/// </summary>
	protected void SwitchActivateListener (bool addingListener)
	{
		switch (ActivateOnState) {
		case SceneLoadState.NONE:
			break;
		case SceneLoadState.PRE_ENTERING_SCENE:
			if (addingListener) {
				LoadingManager.BeforeEnteringScene += OnActivateObject;
				// Subscribing while loading is already in PRE_ENTERING_SCENE activates at once
				// instead of waiting, and OnActivateObject then removes the handler just added.
				if(LoadingManager.CurrentLoadState == SceneLoadState.PRE_ENTERING_SCENE)
				{
					OnActivateObject();
				}
				// In ENTERING_SCENE only an error is logged; the handler stays subscribed until
				// the next BeforeEnteringScene.
				if(LoadingManager.CurrentLoadState == SceneLoadState.ENTERING_SCENE)
				{
					Debug.LogError("[ActivatableObject] Activatable Object is VERY LATE!");
				}
			} else {
				LoadingManager.BeforeEnteringScene -= OnActivateObject;
			}
			break;
		case SceneLoadState.ENTERING_SCENE:
		if (addingListener) {
				LoadingManager.EnteringScene += OnActivateObject;
			} else {
				LoadingManager.EnteringScene -= OnActivateObject;
			}
			break;
		case SceneLoadState.POST_ENTERING_SCENE:
			if (addingListener) {
				LoadingManager.AfterEnteringScene += OnActivateObject;
			} else {
				LoadingManager.AfterEnteringScene -= OnActivateObject;
			}
			break;
		case SceneLoadState.RUNNING_SCENE:
			if (addingListener) {
				LoadingManager.SceneIsReady += OnActivateObject;
			} else {
				LoadingManager.SceneIsReady -= OnActivateObject;
			}
			break;
		case SceneLoadState.PRE_EXITING_SCENE:
			if (addingListener) {
				LoadingManager.BeforeExitingScene += OnActivateObject;
	
			} else {
				LoadingManager.BeforeExitingScene -= OnActivateObject;
			}
			break;
		case SceneLoadState.EXITING_SCENE:
			if (addingListener) {
				LoadingManager.ExitingScene += OnActivateObject;
			} else {
				LoadingManager.ExitingScene -= OnActivateObject;
			}
			break;
		default:
			Debug.Log ("EVENT NOT TREATED: " + ActivateOnState);
			break;
		}
	}

	/// <summary>
	/// Mirrors SwitchActivateListener for OnDeactivateObject, adding a POST_EXITING_SCENE case and
	/// no immediate call on late subscription.
	/// </summary>
	protected void SwitchDeActivateListener (bool addingListener)
	{
		switch (DeactivateOnState) {
		case SceneLoadState.NONE:
			break;
		case SceneLoadState.PRE_ENTERING_SCENE:
			if (addingListener) {
				LoadingManager.BeforeEnteringScene += OnDeactivateObject;
			} else {
				LoadingManager.BeforeEnteringScene -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.ENTERING_SCENE:
		if (addingListener) {
				LoadingManager.EnteringScene += OnDeactivateObject;
			} else {
				LoadingManager.EnteringScene -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.POST_ENTERING_SCENE:
			if (addingListener) {
				LoadingManager.AfterEnteringScene += OnDeactivateObject;
			} else {
				LoadingManager.AfterEnteringScene -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.RUNNING_SCENE:
			if (addingListener) {
				LoadingManager.SceneIsReady += OnDeactivateObject;
			} else {
				LoadingManager.SceneIsReady -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.PRE_EXITING_SCENE:
			if (addingListener) {
				LoadingManager.BeforeExitingScene += OnDeactivateObject;
	
			} else {
				LoadingManager.BeforeExitingScene -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.EXITING_SCENE:
			if (addingListener) {
				LoadingManager.ExitingScene += OnDeactivateObject;
			} else {
				LoadingManager.ExitingScene -= OnDeactivateObject;
			}
			break;
		case SceneLoadState.POST_EXITING_SCENE:
			if (addingListener) {
				LoadingManager.AfterExitingScene += OnDeactivateObject;
			} else {
				LoadingManager.AfterExitingScene -= OnDeactivateObject;
			}
			break;
		default:
			Debug.Log ("EVENT NOT TREATED: " + DeactivateOnState);
			break;
		}
	}
	#endregion
	#region Exposed Methods	

	#endregion
}
