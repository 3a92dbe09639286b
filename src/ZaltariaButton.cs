/*
 * Base for sprite buttons that respond to mouse events on their collider and to NewUIClick. Input
 * is ignored until IsActive is set. That happens in Awake when the scene is already entered or
 * running, and otherwise after the loading manager's after-entering event. Mouse callbacks swap
 * between the pressed and normal sprites and pass the interaction to TreatButtonPress, which calls
 * the subclass's ButtonActivated when it matches buttonType.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ZaltariaButton : MonoBehaviour {
	[SerializeField]
	protected Sprite	buttonNormal;
	[SerializeField]
	protected Sprite	buttonPressed;
	protected SpriteRenderer buttonSprite;
	[SerializeField]
	protected InteractionType buttonType;

	[SerializeField]
	private bool IsActive = false;
	[SerializeField]
	List<KeyCode>	shortCuts;
	/// <summary>
	/// Armed by a mouse down, so that a later MOUSE_UP only counts for a press that began on this
	/// button.
	/// </summary>
	bool	nextClickIsOk;

	void Awake() {
		// While the scene is still loading, activation waits for the loading manager's
		// after-entering event, so clicks during the transition do nothing.
		if (gameObject.activeSelf && LoadingManager.CurrentLoadState != SceneLoadState.POST_ENTERING_SCENE && LoadingManager.CurrentLoadState != SceneLoadState.RUNNING_SCENE) {
			LoadingManager.AfterEnteringScene += OnReady;
		} else { 
			IsActive = true;

		}
	}
	
	protected virtual void Start () {
		

		// May be null when there is no SpriteRenderer; the mouse handlers check for that before
		// swapping sprites.
		buttonSprite = GetComponent<SpriteRenderer>();	
	}
	
	void Update() {
		if (shortCuts != null) {
		}
	}

	void OnReady() {
		// Unsubscribes first so this runs only once per button.
		LoadingManager.AfterEnteringScene -= OnReady;
		IsActive = true;
	}

	protected abstract void ButtonActivated();

    /// <summary>
    /// Entry point for a UI click. It checks only IsActive and ignores buttonType.
    /// </summary>
    public void NewUIClick() 
    {
        if (IsActive)
            ButtonActivated();
    }

	protected virtual void OnMouseDown () {
		if(buttonSprite != null && buttonPressed != null)
		{
			buttonSprite.sprite = buttonPressed;
		}
	
		TreatButtonPress(InteractionType.MOUSE_DOWN);

	}
	
	protected virtual void OnMouseUp () { 
		if(buttonSprite != null && buttonNormal != null)
		{
			buttonSprite.sprite = buttonNormal;
		}
		
		TreatButtonPress(InteractionType.MOUSE_UP);
	}

	protected virtual void OnMouseUpAsButton () {
		TreatButtonPress(InteractionType.MOUSE_UP_AS_BUTTON);
	}
	
	/// <summary>
	/// Leaving the button restores the normal sprite and disarms a pending MOUSE_UP click.
	/// </summary>
	protected virtual void OnMouseExit(){
		if(buttonSprite != null && buttonNormal != null)
		{
			buttonSprite.sprite = buttonNormal;
		}
		
		TreatButtonPress(InteractionType.MOUSE_EXIT);
	}

	/// <summary>
	/// A MOUSE_UP button fires only if the press started on it: down arms nextClickIsOk, and exit
	/// or a later up disarms it, so dragging off cancels. A MOUSE_UP_AS_BUTTON button fires on a
	/// release over the button it was pressed on. Presses are ignored until the button is active.
	/// </summary>
	private void TreatButtonPress(InteractionType incomingInteraction) {
		if (!IsActive)
			return;

		switch (incomingInteraction) {
		case InteractionType.MOUSE_DOWN:
			if (buttonType == InteractionType.MOUSE_DOWN) {
				nextClickIsOk = false;
				ButtonActivated();
			} else {
				nextClickIsOk = true;
			}
			break;
		case InteractionType.MOUSE_UP:
			if (nextClickIsOk && buttonType == InteractionType.MOUSE_UP) {
				nextClickIsOk = false;
				ButtonActivated();
			}
			break;
		case InteractionType.MOUSE_UP_AS_BUTTON:
			if (buttonType == InteractionType.MOUSE_UP_AS_BUTTON)
				ButtonActivated();
			nextClickIsOk = false;
			break;
		case InteractionType.MOUSE_EXIT:
			nextClickIsOk = false;
			break;
		}
    }
}
