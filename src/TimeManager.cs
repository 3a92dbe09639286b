using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TimeManager : MonoBehaviour {
  private bool isTweening; //cache check to know if we can use the original timeScale or if we should use the current

  public bool IsPaused
  {
      get;
      private set;
  }

  private bool UnPausing //cache check to avoid calling multiple times the Unpause method
  {
      get;
      set;
  }

  [Range(0, 1)]
  public float pauseTimeDefault;
  [Range(0, 3)]
  public float unPauseTimeDefault = 1;

  [Flags]
  public enum PauseMode {
    INSTANT = 1 << 0,    //when we want an abrupt immediate stop of the game
    COUNTDOWN = 1 << 1,  //when we want the player to have a chance to prepare for the reset (i.e specific character menu to be closed)
    SLOWDOWN = 1 << 2,   //normally for deaths
    FORCE = 1 << 3       //When we can't take into account that different elements have pause requests
  };

  private Dictionary<MonoBehaviour, int> pauseCounterDic; //we keep track of who has paused the game so we know who should un-pause it

  public delegate void GeneralDelegate();

  public static event GeneralDelegate OnPause = delegate {};
  public static event GeneralDelegate OnUnpause = delegate {};

  [SerializeField]
  private NumberSprite[] countdownSprites;
  [SerializeField]
  private SpriteRenderer countdownSprite;
  #region debug purposes
  private bool _debugGui; // for debug purposes
  #endregion
  [Serializable]
  private struct NumberSprite { // used only by TimeManager
      public Color color;
      public Sprite sprite;
  }

  private static TimeManager instance;
  public static TimeManager Instance {
      get { return instance; }
  }

  /// <summary>
  /// Only the first instance survives; later copies destroy their own GameObject before
  /// registering.
  /// </summary>
  public void Awake() {
    if(TimeManager.instance) {
      Destroy(this.gameObject);
      return;
    }
    TimeManager.instance = this;
    pauseCounterDic = new Dictionary<MonoBehaviour, int>();
    if( countdownSprite == null ) {
      countdownSprite = GetComponentInChildren<SpriteRenderer>();
    }
  }

  private float storedTimeScale = 1f;

  public bool Pause( MonoBehaviour caller /* pass 'this' if on script */) {
    Pause(caller, pauseTimeDefault); //Default pause time
    return true;
  }

  public void Pause( MonoBehaviour caller, float time) {

    //we record who is making the Pause request
    if (pauseCounterDic.ContainsKey(caller)) {
      pauseCounterDic[caller]++;
    } else {
      pauseCounterDic.Add(caller, 1);
    }

    // Every request is counted even when already paused, so each caller must call UnPause once per
    // Pause before play can resume. A resume still running is stopped below.
    if (IsPaused && !UnPausing) {
      return;
    }

    IsPaused = true;

    OnPause(); // Notify all subscribers of the onPause event

    // Stops any running unpause or tween so a countdown or speed-up cannot restore time after this
    // pause.
    StopAllCoroutines();
    if (UnPausing) {
      UnPausing = false;
      countdownSprite.enabled = false;
    }
    // While a tween is running Time.timeScale is mid-transition, so the last stored value is kept
    // instead of saving a partial scale.
    if( !isTweening ) {
      storedTimeScale = Time.timeScale;
    }
    StartCoroutine(TweenTimeScale(0f ,time));
  }

  public bool UnPause(MonoBehaviour caller /* pass 'this' if on script */, PauseMode mode = PauseMode.INSTANT) {
    UnPause(caller, unPauseTimeDefault, mode); //Default unpause time

    return true;
  }

  public void UnPause(MonoBehaviour caller, float time, PauseMode mode = PauseMode.INSTANT) {

    // FORCE alone would match no case in SelectiveUnpause's switch, so it is widened to FORCE plus
    // INSTANT and resumes immediately.
    if (mode == PauseMode.FORCE) {
      mode = mode | PauseMode.INSTANT;
    }

    //currently we don't register until the pause count reaches 0 since we should call it multiple times anyways (if we paused multiple times)
    if (pauseCounterDic.ContainsKey(caller)) {

      pauseCounterDic[caller]--;

      if (pauseCounterDic[caller] == 0) {
        pauseCounterDic.Remove(caller);
      }
	  else if((mode & PauseMode.FORCE) > 0){
	    pauseCounterDic.Remove(caller);
      }

    }

    // Play resumes only after every caller has released all its requests.
    if (pauseCounterDic.Count > 0) {
      return;
    }

    // A resume already in progress keeps its first mode; later requests with another mode are
    // ignored until it finishes.
    if (!IsPaused || UnPausing) { //we need to check unpausing so we don't start multiple corutines watiting for a different Unpause mode
      return;
    }

    StopAllCoroutines();
    StartCoroutine(SelectiveUnpause(time,mode));
  }

  private IEnumerator SelectiveUnpause(float time, PauseMode mode) {
    UnPausing = true;

    // Mixed flags other than FORCE plus one mode match no case and fall through to an instant
    // resume.
    switch(mode & ~PauseMode.FORCE) { //we use the not operator so we don't take into account the force option
      case PauseMode.COUNTDOWN: //Different menus opened demand a longer countdown
        // The target argument is unused; with totalDelay 2 each sprite shows for 2/3 s, so three
        // sprites take 2 s.
        yield return StartCoroutine(UnPauseCountDown(1f,2f));
        break;
      case PauseMode.SLOWDOWN: //Used in deaths
        yield return StartCoroutine(TweenTimeScale(1f, 1));
        break;
      case PauseMode.INSTANT:
        break;
    }

    // Resume always restores 1, not storedTimeScale.
    Time.timeScale = 1;
    OnUnpause(); // Notify all subscribers of the onUnpause event
    countdownSprite.enabled = false;
    IsPaused = false;
    UnPausing = false;
  }

  /// <summary>
  /// The delay is totalDelay divided by three whatever the number of sprites, so the total time
  /// grows with countdownSprites.Length.
  /// </summary>
  private IEnumerator UnPauseCountDown(float target, float totalDelay) {//we can decide the 'countdown' numbers we want to the player to see before starting again
    float delay = totalDelay / 3;
    countdownSprite.enabled = true;
    for (int i = 0; i < countdownSprites.Length; i++) {
      var sprite = countdownSprites[i];
      countdownSprite.sprite = sprite.sprite;
      countdownSprite.color = sprite.color;
      yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(delay));
    }
  }

  /// <summary>
  /// Uses real time because WaitForSeconds would never finish while timeScale is 0.
  /// </summary>
  public static IEnumerator WaitForSecondsIgnoreTimeScale(float t) {//so we can use delays while the game is paused
    float pauseEndTime = Time.realtimeSinceStartup + t;
    while (Time.realtimeSinceStartup < pauseEndTime) {
      yield return new WaitForEndOfFrame();
    }
  }

  public IEnumerator TweenTimeScale(float target, float speedUpTime = 0){//we could use other curve than a linear one
    isTweening = true;
    float startTime = Time.realtimeSinceStartup;
    float startTimeScale = Time.timeScale;
    float t = 0;
    // With zero or negative duration the scale jumps straight to target.
    if (speedUpTime > 0) {
      while (t < 1) {
        // t can exceed 1 on the last frame; Mathf.Lerp clamps it, and the assignment after the
        // loop sets the exact target.
        t = (Time.realtimeSinceStartup - startTime) / speedUpTime;
        Time.timeScale = Mathf.Lerp(startTimeScale,target,t);
        yield return new WaitForEndOfFrame();
      }
    }
    Time.timeScale = target;
    isTweening = false;
  }
}
