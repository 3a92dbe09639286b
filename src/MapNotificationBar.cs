/*
 * Map UI bars at the top and bottom that show a notification balloon, with a sprite chosen by
 * notification type. Tapping a bar scrolls the map to the RectTransform that raised the latest
 * notification. The first bar to wake fills a static position-to-bar registry with every bar in
 * the scene, and the static ShowNotification and HideNotification go through that registry. The
 * registry and the scroll target are shared by all bars, and destroying any bar clears the
 * registry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapNotificationBar : MonoBehaviour
{
    public enum Position
    {
        TOP,
        BOTTOM,
    }

	[Serializable]
	public class Notification
	{
		public enum Type
		{
			TV,
		}

		public Type NotificationType;
		public Sprite Sprite;
	}

    [SerializeField] private Position m_type;
    [SerializeField] private Button m_button;
	[SerializeField] private Notification[] m_notifications;

    public Position BarType
    {
        get { return m_type; }
    }

    public GameObject Balloon;
    public Image NotificationImage;

    private ScrollRectEnsureVisible m_scrollRectController;

    private static RectTransform m_target;
    private static Dictionary<Position, MapNotificationBar> s_bars;

	#region MonoBehaviour
    void Awake()
	{
        m_scrollRectController = FindObjectOfType<ScrollRectEnsureVisible>();

        if (s_bars == null)
        {
            s_bars = new Dictionary<Position, MapNotificationBar>();
            MapNotificationBar[] bars = FindObjectsOfType<MapNotificationBar>();

            foreach (MapNotificationBar mapNotificationBar in bars)
            {
                // If two bars share a position, only the last one found stays registered.
                s_bars[mapNotificationBar.BarType] = mapNotificationBar;
            }
        }

		m_button.onClick.RemoveAllListeners();
		m_button.onClick.AddListener(() => 
		{
		    // m_target is static, so every bar scrolls to whichever owner was passed last, even
		    // one shown on the other bar.
		    m_scrollRectController.MoveToItem(m_target);
		});
	}

	void OnDestroy()
	{
		s_bars = null;
	}
	#endregion

    private void Show(Notification.Type type)
	{
		// The last matching entry wins; with no match, the previous sprite stays.
		for (int i = 0; i < m_notifications.Length; i++) 
		{
			if (m_notifications [i].NotificationType == type) 
			{
				NotificationImage.sprite = m_notifications [i].Sprite;
			}
		}

        Balloon.SetActive(true);
    }

    private void Hide()
    {
        Balloon.SetActive(false);
    }

    public static void ShowNotification(Position position, Notification.Type type, RectTransform notificationOwner)
    {
        // The Dictionary indexer throws KeyNotFoundException if no bar was registered for this
        // position.
        s_bars[position].Show( type );
        m_target = notificationOwner;
    }

    public static void HideNotification(Position position, Notification.Type type)
    {
        s_bars[position].Hide( );
    }
}
