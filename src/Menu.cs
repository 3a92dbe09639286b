/*
 * Slides a menu between a hidden and a visible transform with an eased coroutine, and keeps at
 * most one menu registered as active through a static field. Show hides whatever menu is active,
 * can pause time keyed on this menu, and starts the slide in. Hide lifts that pause and slides
 * out. Both start Move by name, so a slide in progress can be stopped by name before a new one
 * starts. Subclasses can hook the end of each slide through OnShowCompleted and OnHideCompleted.
 */
using UnityEngine;
using System.Collections;

public class Menu : ActivatableObject {

    public enum Shift { In, Out} ;

    /// <summary>
    /// Shared by every Menu. Show replaces it with the menu being shown; Hide clears it only when
    /// this menu holds it or none does.
    /// </summary>
    protected static Menu activeMenu = null;

    [SerializeField]
    protected Transform menuHiddenPos;
    [SerializeField]
    protected Transform menuVisiblePos;
    [SerializeField]
    protected float movementDuration = 0.5f;
    [SerializeField]
    protected EaseType movementEase;

    [SerializeField]
    protected bool TimescaleIndependent = true;

    /// <summary>
    /// True while Move is running, so Show and Hide know whether a slide must be stopped before
    /// starting another.
    /// </summary>
    private bool activeCoroutine = false;
    [HideInInspector]
    private bool isVisible = false;

    [SerializeField]
    protected SceneLoadState ForceLoadoutOn = SceneLoadState.PRE_EXITING_SCENE;

    [SerializeField]
    public AudioSource ShiftInAudioEffect;
    [SerializeField]
    public AudioSource ShiftOutAudioEffect;


	public bool IsVisible
	{
		get
		{
			return isVisible;
		}
	}
	
	protected override void Awake () {
        SwitchDeActivateListener (true);
	}

	/// <summary>
	/// Every menu starts off screen at its hidden position.
	/// </summary>
	protected virtual void Start () {
		transform.position = menuHiddenPos.position;
	}

	protected override void OnDeactivateObject () {
        SwitchDeActivateListener(false);
        Hide();
	}

	public virtual void Hide () {
		// An inactive object cannot start the slide-out coroutine, so hiding is skipped there.
		if (!isVisible || !this.gameObject.activeInHierarchy)
			return;

		if (activeMenu != null && activeMenu != this) { // With that I won't need to check if the screen on top of the first transition is the active menu, since the last show command will be discarded if it's on an invalide transition movement
		} else {
			activeMenu = null;
			if(activeCoroutine) {
				StopCoroutine("Move");
				activeCoroutine = false;
			}
		}	

        if(ShiftOutAudioEffect!=null)
            ShiftOutAudioEffect.Play();

        // While a level is running, play resumes through a countdown; otherwise it resumes at
        // once.
        TimeManager.PauseMode pauseMode = TimeManager.PauseMode.INSTANT;
        if (LevelManager.Instance.IsRunning) {
            pauseMode = TimeManager.PauseMode.COUNTDOWN;
        }
        TimeManager.Instance.UnPause (this, pauseMode);
        SwitchDeActivateListener (false);

        // Started by name, so that StopCoroutine("Move") in Show or Hide can cancel it.
        StartCoroutine("Move", Shift.Out);
        isVisible = false;
        Overlay.Instance.HideOverlay();
	}

	public virtual void Show () {
		Show (true);
	}
	
	public virtual void Show (bool pauseGame) {

		if (isVisible == this)
			return;

		// Only one menu is shown at a time: the current one is hidden, which also lifts its pause,
		// before this one pauses.
		if (activeMenu != null) {
            activeMenu.Hide ();
            activeMenu = null;
		} 

		if (pauseGame) {
			TimeManager.Instance.Pause (this);
		}
        

        if(ShiftInAudioEffect!=null)
            ShiftInAudioEffect.Play();

        if(activeCoroutine){
			StopCoroutine ("Move");
			activeCoroutine = false;
		}

        SwitchDeActivateListener (true);
        StartCoroutine("Move", Shift.In);
		
		activeMenu = this;
        isVisible = true;

        if (Overlay.Instance != null) {
            Overlay.Instance.ShowOverlay();
        }
	}

    protected virtual void OnHideCompleted(){}
    protected virtual void OnShowCompleted() {}
	
	/// <summary>
	/// Each axis is eased on its own from the start value by the change over movementDuration. For
	/// example, x going from 0 to 10 over 0.5 s passes through 5 at 0.25 s under a linear ease.
	/// </summary>
	public virtual IEnumerator Move(Shift shiftType){
		
		Vector3 moveTo;
		Vector3 moveFrom;
		
		if(shiftType == Shift.In)
		{
			moveTo = menuVisiblePos.position;
			moveFrom = menuHiddenPos.position;
		}
		else
		{
			moveFrom = menuVisiblePos.position;
			moveTo = menuHiddenPos.position;
		}
		
		activeCoroutine = true;
		
		transform.position = moveFrom;
		
		// A duration of zero skips the loop and snaps straight to the target.
		if ( movementDuration != 0f){
			float timer = 0f;
			while (timer < movementDuration ) {
				
				float xShift = (float)AuthenticMotion.Ease(timer, moveFrom.x, moveTo.x - moveFrom.x, movementDuration, movementEase);
				float yShift = (float)AuthenticMotion.Ease(timer, moveFrom.y, moveTo.y - moveFrom.y, movementDuration, movementEase);
				float zShift = (float)AuthenticMotion.Ease(timer, moveFrom.z, moveTo.z - moveFrom.z, movementDuration, movementEase);
				
				transform.position = new Vector3(xShift, yShift, zShift);
				// Unscaled time keeps the slide moving even when Time.timeScale is zero.
				timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
				
				yield return null;
			}
		}
		
		// Snaps to the exact target, because the last eased frame can stop short of it.
		transform.position = moveTo;

		activeCoroutine = false;

		if (activeMenu == this) { // With that I won't need to check if the screen on top of the first transition is the active menu, since the last show command will be discarded if it's on an invalide transition movement
			isVisible = true;
		}

        if(shiftType == Shift.In)
            OnShowCompleted();
        else
            OnHideCompleted();


		yield break;
	}

	/// <summary>
	/// Hiding on destroy releases the pause this menu holds in TimeManager.
	/// </summary>
	protected virtual void OnDestroy(){
		if (isVisible) {
			Hide();
		}
	}
	
}
