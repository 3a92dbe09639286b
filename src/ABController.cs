/*
 * Plays a comic as a chain of frames, each holding events placed on an integer timeline. When
 * LoadingManager reports the scene ready, the starting frame is added: the camera moves to it and
 * its events register into EventList. Each Update, RunEvents fires the events whose
 * EventTimelineIndex equals TimelineTime and then advances TimelineTime by one. Events that lock
 * the timeline raise timelineLocks, which holds further steps until they end. With no events left
 * and no locks held, the frame calls the next frame or, after the last one, the ending camera move
 * that loads the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ABController : MonoBehaviour {

    /// <summary>
    /// Single instance through which events, frames and the camera reach the controller; set in
    /// Awake.
    /// </summary>
    public static ABController Instance { get; private set; }

    // SERIALIZED

    [SerializeField] public ABFrame CurrentFrame;

    [SerializeField] public ABCamera ComicCamera;

    [SerializeField] public string next_scene_name;

    public bool CameraIsMoving = false;
    public bool EventIsSettingUp = false;
    List<ABEvent> EventList;

    [SerializeField] public int TimelineTime;
    /// <summary>
    /// Number of running events that block the timeline; ABEvent increments it in StartAction and
    /// decrements it in EndAction.
    /// </summary>
    [SerializeField] public int timelineLocks;
    bool timelineIsLocked = false;
    List<ABEvent> ActiveEventList;

    /// <summary>
    /// Starts true so RunEvents does nothing until OnCutsceneReady; PrepareComicEnd sets it again
    /// so no events run during the ending move.
    /// </summary>
    public bool systemIsSettingUp = true;

	// Use this for initialization
	void Awake () 
    {
        // The first controller is kept; a duplicate destroys its own object.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        if (EventList == null)
        {
            EventList = new List<ABEvent>();
        }
        if (ActiveEventList == null)
        {
            ActiveEventList = new List<ABEvent>();
        }

        LoadingManager.SceneIsReady += OnCutsceneReady;
	}

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Time.timeScale = 1;
        RunEvents();
    }

    public void OnCutsceneReady()
    {
        this.systemIsSettingUp = false;

        if(CurrentFrame != null)
        {
            // Raised before adding the frame; ABFrame.RegisterEvents clears it once the frame's
            // events are registered.
            EventIsSettingUp = true;
            AddFrame(CurrentFrame);
        }
    }

    public void PrepareComicEnd()
    {
        EventList.Clear();
        ActiveEventList.Clear();
        TimelineTime = 0;
        CurrentFrame = null;
        systemIsSettingUp = true;

        ComicCamera.MoveToEnd();
    }

    public void EndComic()
    {
        // Finishing the scene named Motion_Comix records in the saved player data that it was
        // seen.
        if (SceneManager.GetActiveScene().name == "Motion_Comix")
        {
            UserManager.PlayerInfo.SawMotionComix = true;
            UserManager.Save();
        }

        // With SettingsManager.PLAYING_COMICS set, the comic returns to Level_Menu and clears the
        // flag; otherwise it loads next_scene_name.
        if (SettingsManager.PLAYING_COMICS)
        {
            LoadingManager.Instance.SwitchToScene("Level_Menu", false);
            SettingsManager.PLAYING_COMICS = false;
        }
        else
        {
            LoadingManager.Instance.SwitchToScene(this.next_scene_name, false);
        }
    }

    public void AddFrame(ABFrame Frame)
    {
        if(CurrentFrame != null)
        {
            CurrentFrame = null;
        }

        // Events left from the previous frame are dropped before the new frame registers its own.
        EventList.Clear();
        ActiveEventList.Clear();
        CurrentFrame = Frame;
        Frame.gameObject.SetActive(true);
        // StartCoroutine runs MoveCamera up to its first yield at once, so CameraIsMoving is
        // already true here and RunEvents waits for the camera before firing any of this frame's
        // events.
        ComicCamera.MoveToNextFrame(Frame.transform.localPosition.x, Frame.transform.localPosition.y);
        Frame.RegisterEvents();
        // The timeline restarts at 0 for each frame, so every frame's events count from index 0.
        TimelineTime = 0;
    }

    public void AddEvent(ABEvent Event)
    {
        EventList.Add(Event);
    }

    public void RemoveEvent(ABEvent Event)
    {
        EventList.Remove(Event);
    }

    public void RemoveActiveEvent(ABEvent Event)
    {
        ActiveEventList.Remove(Event);
    }

    public void RunEvents()
    {
        if(CurrentFrame == null)
            return;

        if(systemIsSettingUp)
            return;

        if(CameraIsMoving)
            return;

        if(EventIsSettingUp)
            return;

        // When no events remain and no locking event is still running, the frame advances.
        if(EventList.Count == 0 && timelineLocks == 0)
        {
            CurrentFrame.CallNextFrame();
            return;
        }

        if(timelineLocks == 0)
        {
            // Example: with TimelineTime 2, every event at index 2 is taken out of EventList,
            // started and tracked as active. TimelineTime becomes 3, and index 3 is checked on the
            // next Update unless a started event has added a lock.
            List <ABEvent> DueEvents = EventList.FindAll(CheckTimeline);
            EventList.RemoveAll(CheckTimeline);
            for(int i = 0; i < DueEvents.Count; i++)
            {
                if(DueEvents[i] != null)
                {
                    DueEvents[i].ActivateEvent();
                    ActiveEventList.Add(DueEvents[i]);
                }
            }
            // TimelineTime advances even when no event matched, so an empty index still takes one
            // Update.
            TimelineTime++;
        }
    }

    private bool CheckTimeline(ABEvent Event)
    {
        return Event.EventTimelineIndex == TimelineTime;
    }
}
