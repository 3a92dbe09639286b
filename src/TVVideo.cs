/*
 * Controls a TV button that unlocks after enough completed stages and can be used again a set
 * number of minutes after the last watched video. The watch time is stored in PlayerPrefs as text.
 * CheckTVCooldown reads it and turns the TV on or off; while the TV is off, it schedules itself to
 * run again when the interval ends. While the TV is on, static plays at intervals and a
 * notification can point to the TV when it is scrolled away.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(HideUIElement))]
public class TVVideo : MonoBehaviour
{
    [SerializeField]
    private AudioSourceTemplate m_staticSound;

    [SerializeField]
    private AudioSourceTemplate m_tvOnSound;

    [SerializeField]
    private GameObject m_tutorial;

    [SerializeField]
    private float m_staticSoundInterval = 4.0f;

    [SerializeField]
    private int m_tvIntervalMinutes = 60;

    private AudioSource m_staticSource;

    private AudioSource m_tvOnSource;

    private bool m_isStatic;

    private string TVDailyKey { get { return "TV_DAILY_TIMER"; } }

    private void Awake()
    {
        HideUIElement hideUIElement = GetComponent<HideUIElement>();
        hideUIElement.OnStateChanged += OnElementStateChanged;

        m_tutorial.gameObject.SetActive(false);
    }

    private void Start()
    {
        CheckTVCooldown();

        m_staticSource = AudioManager.Instance.InstantiateSFX(m_staticSound, gameObject);
        m_tvOnSource = AudioManager.Instance.InstantiateSFX(m_tvOnSound, gameObject);

        m_staticSound = null;
    }

    private void OnEnable()
    {
        VideoForCandyPopup.OnCompletedVideo += OnCompletedVideo;
    }

    private void OnDisable()
    {
        VideoForCandyPopup.OnCompletedVideo -= OnCompletedVideo;
    }

    private void OnDestroy()
    {
        HideUIElement hideUIElement = GetComponent<HideUIElement>();
        hideUIElement.OnStateChanged -= OnElementStateChanged;
    }

    private void CheckTVCooldown()
    {
        // Below the unlock threshold the TV stays off and no recheck is scheduled.
        if (UserManager.PlayerInfo.CompletedStages < LivesSystem.Instance.CompletedStagesUntilActivation)
        {
            TurnOff();
            return;
        }

        DateTime time;
        // With no saved value, the text of MinValue is parsed back, so a TV that was never watched
        // shows the tutorial, and its huge elapsed time turns it on.
        time = DateTime.Parse(PlayerPrefs.GetString(TVDailyKey, DateTime.MinValue.ToString()));
        if (time == DateTime.MinValue)
        {
            //first time accessing the TV
            m_tutorial.gameObject.SetActive(true);
        }
        else
        {
            m_tutorial.gameObject.SetActive(false);
        }

        TimeSpan duration = DateTime.Now - time;
        if (duration.TotalMinutes > m_tvIntervalMinutes)
        {
            TurnOn();
        }
        else
        {
            TurnOff();
            // Rechecks one second after the interval ends. For example, with 60 minutes and 45
            // already elapsed, this gives 3600 − 2700 + 1 = 901 seconds.
            Invoke("CheckTVCooldown", (m_tvIntervalMinutes) * 60 - (float)duration.TotalSeconds + 1);
        }
    }

    private void OnElementStateChanged(HideUIElement.State state, Vector2 minMax)
    {
        if (!m_isStatic)
        {
            return;
        }

        // Acts only while the TV is on. When its element is hidden and its upper bound lies above
        // the screen height, the notification goes at the top, otherwise at the bottom; when the
        // element is shown, both notifications are removed.
        if (state == HideUIElement.State.HIDDEN)
        {
            if (minMax.y > Screen.height)
            {
                MapNotificationBar.ShowNotification(MapNotificationBar.Position.TOP, MapNotificationBar.Notification.Type.TV, GetComponent<RectTransform>());
                MapNotificationBar.HideNotification(MapNotificationBar.Position.BOTTOM, MapNotificationBar.Notification.Type.TV);
            }
            else
            {
                MapNotificationBar.ShowNotification(MapNotificationBar.Position.BOTTOM, MapNotificationBar.Notification.Type.TV, GetComponent<RectTransform>());
                MapNotificationBar.HideNotification(MapNotificationBar.Position.TOP, MapNotificationBar.Notification.Type.TV);
            }
        }
        else
        {
            MapNotificationBar.HideNotification(MapNotificationBar.Position.BOTTOM, MapNotificationBar.Notification.Type.TV);
            MapNotificationBar.HideNotification(MapNotificationBar.Position.TOP, MapNotificationBar.Notification.Type.TV);
        }
    }

    private void PlayStaticSound()
    {
        if (!m_isStatic)
        {
            return;
        }

        m_staticSource.Play();
    }

    private void PlayTVOnSound()
    {
        m_tvOnSource.Play();
    }

    private void TurnOff()
    {
        GetComponent<Animator>().SetTrigger("turnOff");
        GetComponent<Button>().interactable = false;
        m_isStatic = false;
    }

    private void TurnOn()
    {
        // The power-on sound plays 2 s later, and only when the TV changes from off to on.
        if (!m_isStatic)
        {
            Invoke("PlayTVOnSound", 2);
        }

        GetComponent<Animator>().SetTrigger("turnOn");
        GetComponent<Button>().interactable = true;
        m_isStatic = true;
        // Static repeats every m_staticSoundInterval seconds from 6 s on; PlayStaticSound skips
        // once the TV is no longer static.
        InvokeRepeating("PlayStaticSound", 6, m_staticSoundInterval);
    }

    private void OnCompletedVideo(bool watched)
    {
        if (watched)
        {
            // Saving the current time makes the following CheckTVCooldown turn the TV off and
            // recheck after the full interval plus one second.
            PlayerPrefs.SetString(TVDailyKey, DateTime.Now.ToString());
            PlayerPrefs.Save();

            CheckTVCooldown();
        }
    }

    public void ClickedOnTV()
    {
        m_tutorial.gameObject.SetActive(false);
        if (m_isStatic)
        {
            GetComponent<Animator>().SetTrigger("showPlay");
            m_isStatic = false;
            // Cancels every pending Invoke on this component, including the static repeat and any
            // scheduled cooldown recheck.
            CancelInvoke();
        }

        PopupCanvasManager.Instance.ShowVideoForCandyPopup();
    }
}
