/*
 * System for handling lives
 * 
 * 
 * PlayerPrefs based lives system. Uses a LivesTimer for the timer (in our case, each 10 minutes+-).
 * 
 * Main objectives:
 * 1.-The system must check for pending lives if the game is shutted down and turned back on.
 * 2.-The system must keep track of how many life it's missing after each life refill.
 * 
 */

using System;
using UnityEngine;
using UnityEngine.UI;

public class LivesSystem : MonoBehaviour
{
    public int CompletedStagesUntilActivation { get { return m_CompletedStagesToActivate; } }

    [SerializeField] private int m_CompletedStagesToActivate = 10;

    [SerializeField] private Text m_textCounter = null;

    [SerializeField] private RectTransform m_uiRect = null;
    [SerializeField] private float m_reducedSize = 295;

    /*Public vars */

    public static LivesSystem Instance { get; private set; }

    public const int MAX_LIVES_PER_LEVEL = 3;

    [SerializeField] public int m_maxLives = 10; //10 if timePerLifeInSeconds is 600 means -->After 1 hour and 
                                                                  //40 minutes you will be completely refilled.

    [SerializeField]
    private LivesTimer m_timer = null;

    [SerializeField] private int m_timePerLifeInSeconds = 600; //Time (in seconds) that takes a new life to appear when you lose one. 600 seconds = 10 minutes

    private static int private_m_currentLives;

    //This is the currentLives getter/setter
    public int m_currentLives
    {
        get
        {
            return private_m_currentLives;
        }
        private set
        {
            private_m_currentLives = value;
            if (m_textCounter) {
                m_textCounter.text = private_m_currentLives.ToString();
            }
            PlayerPrefs.SetInt(PLAYER_LIVES_KEY, private_m_currentLives);
        }
    }

    /*Private vars*/

    private const string PLAYER_LIVES_KEY = "LivesSystemCurrentPlayerLives";
    private const string LAST_ACQUISITION_KEY = "LivesSystemLastLifeAcquisition"; //TimeStamp from last life acquisition 
    private const float DELAYED_DEBIT_WAIT_IN_SECONDS = 0.3f;


    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        InitializeTimerCallbacks();
        // Saved count is clamped to 0..m_maxLives, and a missing key counts as full, so a first
        // launch starts with m_maxLives lives.
        m_currentLives = Mathf.Clamp(PlayerPrefs.GetInt(PLAYER_LIVES_KEY, m_maxLives), 0, m_maxLives);
        if (m_currentLives < m_maxLives) { //If we are not completed we have to check for previous pending lives
            // The stored stamp was written with DateTime.ToString in local time, so reading it
            // back relies on the same culture and time zone as when it was saved.
            DateTime previousTime = DateTime.Parse(PlayerPrefs.GetString(LAST_ACQUISITION_KEY));
            TimeSpan timeDiff = DateTime.Now - previousTime;
            int exactPassedTimeInSeconds = (int)timeDiff.TotalSeconds;
            // Integer division: with 600 seconds per life and 1500 seconds away, pendingLives is 2
            // and 300 seconds remain toward the third.
            int pendingLives = exactPassedTimeInSeconds / m_timePerLifeInSeconds;
            // Seconds left until the next life; with 1500 seconds away and 600 per life this is
            // 600 - 300 = 300. An exact multiple gives a full 600, never 0.
            int timeToNextLifeAfterCatchingUpPendingLives = m_timePerLifeInSeconds - (exactPassedTimeInSeconds % m_timePerLifeInSeconds); //This is equivalent to the
            //abstration of all the pending lives in seconds from the value of m_timePerLifeInSeconds. Specifically, 
            //pendingLives is dividing least to less the number of passed seconds (exactPassedTimeInSeconds) from 
            //the max of "m_timePerLifeInSeconds" (exactPassedTimeInSeconds / m_timePerLifeInSeconds) 
            //and m_timePerLifeInSeconds  - (exactPassedTimeInSeconds % m_timePerLifeInSeconds)
            //is abstracting the rest value to "m_timePerLifeInSeconds" minus the rest of the division 

            if (pendingLives > 0) {
                // Moves the stamp back by the time already spent toward the next life, which keeps
                // the next reading in Start consistent with the running timer.
                UpdateUserPrefsTimeString(-(exactPassedTimeInSeconds % m_timePerLifeInSeconds));//Update timeStamp to
                //match incoming life event with new previousTime -> "previousTime = previousTime.AddSeconds(YOUR_TIMER)", see below.
                m_currentLives = Mathf.Clamp(m_currentLives + pendingLives, 0, m_maxLives);
            }
            // Checked again because the pending lives may have filled the count up to the maximum.
            if (m_currentLives < m_maxLives) {
                EnableTimer(timeToNextLifeAfterCatchingUpPendingLives); //Enable Timmer with a delay of "timeToNextLifeAfterCatchingUpPendingLives"
                //seconds witch is the time left before new life event happens.
            }
        }
        else {
            // A full count still rewrites the stamp to now, so losing a life later measures from a
            // fresh time.
            UpdateUserPrefsTimeString(); //Ensure to delete a player's progress on last LAST_ACQUISITION_KEY.
        }
    }

    /// <summary>
    /// Resuming reruns Start, so lives earned while the app was paused are credited from the saved
    /// stamp.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        if (!isPaused) {
            Debug.Log("LivesSystem: Resume");
            // Start also re-registers the timer callback and disables the timer before restarting
            // it with the remaining seconds.
            Start();
        }
    }

    /// <summary>
    /// Unity only calls methods with engine-defined names; this one runs only if invoked by name
    /// elsewhere.
    /// </summary>
    void OnApplicationHasFocus(bool hasFocus)
    {
        if (hasFocus) {
            Debug.Log("LivesSystem: Resume2");
            Start();
        }
    }

    /// <summary>
    /// AddLife becomes the timer's completion callback; the timer is stopped until Start decides
    /// whether lives are missing.
    /// </summary>
    private void InitializeTimerCallbacks()
    {
        if (m_timer) {
            m_timer.SetOnTimerDone(AddLife);
            DisableTimer();
        }
    }

    //Removes "lives" number from actual of current lives
    public int RemoveLives(int lives)
    {
        if (m_currentLives < lives) {
            lives = m_currentLives;
        }

        m_currentLives -= lives;
        return lives;
    }

    //Main function, used only when a new life should appear (includes if we completed a level losing a life).
    //It updates the LAST_ACQUISITION_TIME, the currentLives and checks for up to the max Lives to stops and update the Timer.
    public void AddLife()
    {
        if (m_currentLives < m_maxLives) {
            ++m_currentLives;
        }

        if (m_currentLives < m_maxLives) {
            // m_timer is used without a null check here, unlike in InitializeTimerCallbacks.
            m_timer.StartTimer(m_timePerLifeInSeconds);
        }
        else {
            DisableTimer();
        }

        UpdateUserPrefsTimeString(); //Restart TimeStamp with the correct Time to match new Time with
        //incoming life event with new previousTime -> "previousTime = previousTime.AddSeconds(YOUR_TIMER)", see Start();
    }


    //NEW FUNCTION TO SUPPORT NEW FUNCTIONALLITIES
    public void AddLives(int ammount)
    {
        if (m_currentLives + ammount > m_maxLives) {
            // Can be zero or negative, in which case the loop does nothing.
            ammount = m_maxLives - m_currentLives;
        }
        for (int i = 0; i < ammount; i++) {
            AddLife();
        }
    }

    //REFUND LIVES
    //Used when a player buys some lives, there is no need to check for missing lives etc, just add it.
    public void RefundLives(int ammount)
    {
        if (ammount <= 0) {
            return;
        }
        if (ammount > MAX_LIVES_PER_LEVEL) { //Used to ensure that we aren't doing a crushing refound
            ammount = MAX_LIVES_PER_LEVEL;
        }
        // The stamp is rewritten only when the refund fills the count; the running timer is left
        // untouched either way.
        if (m_currentLives + ammount >= this.m_maxLives) {
            UpdateUserPrefsTimeString();//Restart TimeStamp with the correct Time to match new Time with
                                        //incoming life event with new previousTime -> "previousTime = previousTime.AddSeconds(YOUR_TIMER)", see Start();
        }
        m_currentLives = Mathf.Clamp(m_currentLives + ammount, 0, m_maxLives);
    }

    //Disable the LifeTimmer UI component
    private void DisableTimer()
    {
        // Skips the work when the timer is already inactive, which makes repeated calls harmless.
        if (m_timer != null && !m_timer.isActiveAndEnabled) {
            return;
        }
        m_timer.AbortTimer();
        m_timer.gameObject.SetActive(false);
    }

    //Enable the TimmerUI component and start it with X seconds, if it is not already active.
    private void EnableTimer(int seconds)
    {
        if (m_timer != null && !m_timer.isActiveAndEnabled) {
            m_timer.gameObject.SetActive(true);
            m_timer.StartTimer(seconds);
        }
    }

    //Wrapper function for pass the default value "0" to UpdateUserPrefsTimeString(int secondsOffset)
    private void UpdateUserPrefsTimeString()
    {
        UpdateUserPrefsTimeString(0);
    }

    //it just add a specific timeOffset to the actual time. Used to modify previous time stamp to our convenience.
    //Mainly used on Start() to Update timeStamp to match incoming life event with new previousTime -> "previousTime = previousTime.AddSeconds(YOUR_TIMER)", see Start();
    private void UpdateUserPrefsTimeString(int secondsOffset)
    {

        PlayerPrefs.SetString(LAST_ACQUISITION_KEY, DateTime.Now.AddSeconds(secondsOffset).ToString()); //Ensure to update the timeStamp on every operation with lives.
    }


}
