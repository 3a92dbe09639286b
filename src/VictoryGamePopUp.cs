/*
 * Runs the victory panel's score tally after a won level. OnGameEnd snapshots the result, lights
 * the stars held before play, and starts the show animation. OnShowCompleted then sets flags that
 * Update steps through in order: the time bonus counts down, lives add points in a coroutine,
 * candies count up, and ShowStars lights newly earned stars with their candy rewards. While the
 * tally runs, pressing next level, back or restart calls FinishCounters, which stops everything
 * and writes the final values at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VictoryGamePopUp : MonoBehaviour {

    [SerializeField]
    private List<Star> stars;
    [SerializeField]
    private AudioSource m_pointUpSound;
    [SerializeField]
    private AudioSource m_pointDownSound;
    [SerializeField]
    private List<AudioSource> m_starsSounds;

    /*  Bricks Points  */
    [Range(0.0f, 5.0f)]
    [SerializeField]
    public float m_timerCountTime = 1.5f;

    /* Lives Points */
    [Range(0.0f, 5.0f)]
    [SerializeField]
    public float m_livesDelay = 1.0f;

    /* Candies Points */
    [Range(0.0f, 5.0f)]
    [SerializeField]
    public float m_candiesCountTime = 1.5f;
    [Range(0.0f, 5.0f)]
    [SerializeField]
    public float m_starsDelay = 1.0f;

    [SerializeField]
    private Text timeElapsedPro;
    [SerializeField]
    private Text bricksPro;
    [SerializeField]
    private Text candyPro;

    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private ButtonNextLevel btNextLevel;
    [SerializeField]
    private ActivatableSound GameMusic;
    [SerializeField]
    private GameObject m_adControl;

    [SerializeField]
    public AudioSource VictoryJingle;

    public int CurrentScore { get; private set; }

    private bool m_showingVictoryPanel = false;
    private bool m_showTimePoints = false;
    private bool m_showLivesPoints = false;
    private bool m_showCandies = false;
    /// <summary>
    /// Stars the level already had when this component started. Stars at indices beyond it are
    /// treated as newly earned.
    /// </summary>
    private int m_numberOfStarsInTheStart;
    private int m_numOfLives;
    private int m_totalCandiesAdded;
    private float m_timePassed;

    public static VictoryGamePopUp Instance { get; private set; }
    /// <summary>
    /// A newer instance replaces the earlier one, destroying that earlier component.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(Instance);
        }
        Instance = this;
    }

    void Start ()
    {
        LevelManager.Instance.GameEnded += OnGameEnd;
        // Read in Start, before the level ends, so stars earned during play can be told apart from
        // old ones.
        m_numberOfStarsInTheStart = LevelManager.Instance.CurrentLevel ().levelInfo.TotalStarsCollected;
    }

    void Update()
    {
        if(!m_showingVictoryPanel)
            return;

        if (m_showTimePoints)
        {
			float l_victoryScore = LevelManager.Instance.Score;
            // Counts the score text down by the level's Time value. Once the count is done, the
            // stored score becomes Score minus Time and the lives phase is next.
            if (LerpScore(l_victoryScore, l_victoryScore - LevelManager.Instance.CurrentLevel().levelInfo.Time, m_timerCountTime, bricksPro, m_pointDownSound) != false)
            {
                m_showTimePoints = false;
                m_showLivesPoints = true;
                m_timePassed = 0;
                timeElapsedPro.text = "0";
                bricksPro.text = (LevelManager.Instance.Score - LevelManager.Instance.CurrentLevel().levelInfo.Time) + "";
                CurrentScore = int.Parse(bricksPro.text);
            }
            else
            {
			    // Recomputed here because LerpScore already advanced m_timePassed. With Time 30
			    // and Score 500, halfway gives 15 time left and 485 shown.
			    int l_timeLeft = (int) Mathf.Lerp(LevelManager.Instance.CurrentLevel().levelInfo.Time, 0, m_timePassed / m_timerCountTime);
                timeElapsedPro.text = l_timeLeft + "";
                bricksPro.text = (LevelManager.Instance.Score - (LevelManager.Instance.CurrentLevel().levelInfo.Time - l_timeLeft)).ToString() + "";
            }
        }
        else if (m_showLivesPoints)
        {
            // Cleared before starting the coroutine so later frames don't start it again; it
            // raises m_showCandies when it ends.
            m_showLivesPoints = false;
            StartCoroutine(IncreaseScoreByLives());
        }
        else if (m_showCandies)
        {
            // Candies are a tenth of the score using integer division, so 485 gives 48. A score
            // under 10 finishes on the first frame.
            if (LerpScore (0, CurrentScore / 10, m_candiesCountTime, candyPro, m_pointUpSound)) 
            {
                m_showCandies = false;
                StartCoroutine (ShowStars (CurrentScore / 10));
            }
        }

    }
	
    /// <summary>
    /// Advances the shared timer and writes the interpolated value as an integer. It returns true
    /// once the value is zero or below, or the duration has passed, and then resets the timer for
    /// the next phase. Otherwise it plays the tick sound and returns false.
    /// </summary>
    bool LerpScore(float inFrom, float inTo, float inDuration, Text inText, AudioSource inScoreSound)
    {
        m_timePassed += Time.deltaTime;
		float l_currentValue = Mathf.Lerp(inFrom, inTo, m_timePassed / inDuration);

        // A countdown that reaches zero or below ends early and shows 0 rather than a negative
        // number.
        if(l_currentValue <= 0)
        {
            inText.text = 0 + "";
            m_timePassed = 0;
            return true;
        }

        inText.text = (int)l_currentValue + "";
        // Past the duration, the exact target is shown, since the last frame's value can overshoot
        // or stop short.
        if (m_timePassed > inDuration)
        {
            m_timePassed = 0;
            inText.text = (int)inTo + "";
            return true;
        }
        
        inScoreSound.Play();
        return false;
    }

    void OnDestroy()
    {
        LevelManager.Instance.GameEnded -= OnGameEnd;
    }

    void OnShowCompleted()
    {
        if (VictoryJingle != null)
        {
            if (GameMusic != null)
            {
                GameMusic.DeactivateAudio();
            }
            VictoryJingle.Play();
        }

        m_showingVictoryPanel = true;
        m_showTimePoints = true;

        if(m_adControl != null)
        {
            m_adControl.SetActive(true);
        }
    }

    public void Show()
    {
        m_animator.SetBool("Show", true);
    }

    public void Hide ()
    {
        if(m_adControl != null)
        {
            m_adControl.SetActive(false);
        }
        m_animator.SetBool("Show", false);
    }

    void OnGameEnd(bool hasWon)
    {
        // Stored on every game end; the victory setup below runs only when the game was won.
        CurrentScore = LevelManager.Instance.Score;
        if (hasWon)
        {
            // These let any leaving button cut the tally short. StopShowingAnimations removes them
            // again.
            ButtonNextLevel.OnNextLevelPressed += FinishCounters;
            ButtonBack.OnBackPressed += FinishCounters;
            ButtonRestart.OnRestartPressed += FinishCounters; 

            for (int i = 0; i < m_numberOfStarsInTheStart; i++)
            {
                stars[i].SetOn(true);
            }

            LevelObject l_levelObject = LevelManager.Instance.CurrentLevel ();
            if (l_levelObject != null)
            {
	            bricksPro.text = LevelManager.Instance.Score + "";
	            candyPro.text = 0 + "";
                timeElapsedPro.text = (int) LevelManager.Instance.TimeElapsed + "";

                // The next level is set only when it is unambiguous.
                if (l_levelObject.nextLevels.Count == 1)
                    btNextLevel.nextLevel = l_levelObject.nextLevels [0];
                else
                    btNextLevel.nextLevel = null;

				m_numOfLives = LevelManager.Instance.Lives;
            }

            m_totalCandiesAdded = LevelManager.Instance.CurrentLevel().levelInfo.TotalCandyAdded;

            Show ();
        }
    }

    
    /// <summary>
    /// Each life is taken from LevelManager and adds i times the life multiplier to Score minus
    /// Time. The steps spread over about one second after m_livesDelay. With no lives, the loop is
    /// skipped and the text is left as it was.
    /// </summary>
    IEnumerator IncreaseScoreByLives()
    {
        yield return new WaitForSeconds (m_livesDelay);

        int l_numLives = LevelManager.Instance.Lives;
        float l_waitTime = 1.0f / l_numLives;
		for (int i = 1; i <= l_numLives; i++) 
        {
           LevelManager.Instance.Lives--;

            bricksPro.text = (LevelManager.Instance.Score + (i * LevelManager.Instance.LIFE_MULTIPLIER_DEFAULT) - LevelManager.Instance.CurrentLevel().levelInfo.Time) + "";
			m_pointUpSound.Play ();
			yield return new WaitForSeconds(l_waitTime);
        }
        m_timePassed = 0;
        // The final score is read back from the text, so what was shown is what the candy phase
        // uses.
        CurrentScore = int.Parse(bricksPro.text);
        m_showCandies = true;
    }

    IEnumerator ShowStars(int inNumCandies)
    {

        yield return new WaitForSeconds(m_starsDelay);
        // Each new star adds its fixed reward times the multiplier, at 0.75 s intervals. Indices
        // beyond 2 light up and play a sound but add no candy.
        int l_totalNumStars = LevelManager.Instance.CurrentLevel().levelInfo.TotalStarsCollected;
        int l_totalCandies = inNumCandies;
		if (l_totalNumStars > m_numberOfStarsInTheStart) 
        {
			for (int i = m_numberOfStarsInTheStart; i < l_totalNumStars; i++) 
            {
				stars [i].SetOn (true);
				if (i == 0) 
                {
					l_totalCandies += LevelManager.Instance.FIRST_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
				} 
                else if (i == 1) 
                {
					l_totalCandies += LevelManager.Instance.SECOND_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
				} 
                else if (i == 2) 
                {
					l_totalCandies += LevelManager.Instance.THIRD_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
				}
				m_starsSounds [i].Play ();
				candyPro.text = l_totalCandies + "";
				yield return new WaitForSeconds (0.75f);
			}
		}

        // Ends the tally and unregisters the button events once the stars have been shown.
        StopShowingAnimations();
    }

    void UnRegisterEvents()
    {
        ButtonNextLevel.OnNextLevelPressed -= FinishCounters;
        ButtonBack.OnBackPressed -= FinishCounters;
        ButtonRestart.OnRestartPressed -= FinishCounters; 
    }

    /// <summary>
    /// Stops the running tally coroutines and clears the flags so Update stops driving phases.
    /// </summary>
    void StopShowingAnimations()
    {
        StopAllCoroutines();
        m_showingVictoryPanel = m_showCandies = m_showTimePoints = m_showLivesPoints = false;
        UnRegisterEvents();
    }

    /// <summary>
    /// Skips to the end state. Candies come from the level's stored score divided by 10, plus the
    /// same star rewards ShowStars would add.
    /// </summary>
    void FinishCounters()
    {
        StopShowingAnimations();
        //Show all points and stuff already collected
		int l_candies = LevelManager.Instance.CurrentLevel().levelInfo.Score/10;
        for (int i = m_numberOfStarsInTheStart; i < LevelManager.Instance.CurrentLevel().levelInfo.TotalStarsCollected; i++)
        {
            stars[i].SetOn(true);
			if (i == 0) 
            {
				l_candies += LevelManager.Instance.FIRST_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
			} 
            else if (i == 1) 
            {
				l_candies += LevelManager.Instance.SECOND_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
			} 
            else if (i == 2) 
            {
				l_candies += LevelManager.Instance.THIRD_STAR_CANDY_REWARD * LevelManager.Instance.STAR_CANDY_REWARD_MULTIPLIER;
			}
        }
        timeElapsedPro.text = 0 + "";
        bricksPro.text = LevelManager.Instance.CurrentLevel().levelInfo.Score + "";
        candyPro.text = l_candies + "";
    }
}
