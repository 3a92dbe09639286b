/*
 * Hides a UI element once its parent ScrollRect has scrolled it fully off screen, and shows it
 * again when any part comes back. It does this either by deactivating its GameObject or by
 * toggling its Image. Start finds the ScrollRect, listens for scroll changes and checks once right
 * away; without a ScrollRect the component removes itself. The check compares the element's
 * world-corner heights with 0 and Screen.height. OnStateChanged reports each change with the
 * element's bottom and top.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HideUIElement : MonoBehaviour
{
	[SerializeField] private bool m_mayDisableGameObject;

	public UnityAction<State, Vector2> OnStateChanged;
	public enum State
	{
		HIDDEN,
		SHOWING,
	}

	/// <summary>
	/// Starts as SHOWING, so the first check acts only if the element begins off screen.
	/// </summary>
	private State m_currentState = State.SHOWING;

	// Kept from Start: a lookup from an inactive object may not find it again at destroy.
	private ScrollRect m_parentScrollRect;

	#region Unity Methods
	void Start()
	{
		ScrollRect parent = GetComponentInParent<ScrollRect>();
		m_parentScrollRect = parent;
		if (parent != null)
		{
			parent.onValueChanged.AddListener(ParentScrollRectChanged);
			// The argument is unused by the check, which reads the RectTransform corners.
			ParentScrollRectChanged(Vector2.zero);
		}
		else
		{
			Destroy(this);
		}
	}

	void OnDestroy()
	{
		ScrollRect parent = m_parentScrollRect;
		if (parent != null)
		{
			parent.onValueChanged.RemoveListener(ParentScrollRectChanged);
		}
	}
	#endregion Unity Methods

	#region Scroll Manipulation
	void ParentScrollRectChanged(Vector2 valueChanged)
	{
		UpdateElement(valueChanged);
	}

	public void UpdateElement(Vector2 valueChanged, bool forceUpdateEvent = false)
	{
		Vector3[] worldCorners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(worldCorners);
		
		float top = Mathf.Max(worldCorners[0].y, worldCorners[1].y, worldCorners[2].y, worldCorners[3].y);
		float bottom = Mathf.Min(worldCorners[0].y, worldCorners[1].y, worldCorners[2].y, worldCorners[3].y);
		
		// Off screen means entirely below 0 or entirely above the screen height. Corners spanning
		// -120 to -20 hide the element, while -20 to 80 still shows it.
		if (top < 0 || bottom > Screen.height)
		{
			// A repeat call in the same state does nothing unless forceUpdateEvent is set.
			if (m_currentState == State.HIDDEN && forceUpdateEvent == false)
				return;
			
			if (m_mayDisableGameObject)
			{
				gameObject.SetActive(false);
			}
			else
			{
				Image image = GetComponent<Image>();
				if (image != null)
				{
					image.enabled = false;
				}
			}
			m_currentState = State.HIDDEN;
			// A forced call skips this event and notifies once at the end instead, even when the
			// state did not change.
			if (!forceUpdateEvent && OnStateChanged != null)
			{
				OnStateChanged(m_currentState, new Vector2(bottom, top));
			}
		}
		else
		{
			if (m_currentState == State.SHOWING && forceUpdateEvent == false)
				return;
			
			if (m_mayDisableGameObject)
			{
				gameObject.SetActive(true);
			}
			else
			{
				Image image = GetComponent<Image>();
				if (image != null)
				{
					image.enabled = true;
				}
			}
			m_currentState = State.SHOWING;
			if (!forceUpdateEvent && OnStateChanged != null)
			{
				OnStateChanged(m_currentState, new Vector2(bottom, top));
			}
		}

		if (forceUpdateEvent && OnStateChanged != null)
		{
			OnStateChanged(m_currentState, new Vector2(bottom, top));
		}
	}
	#endregion Scroll Manipulation
}
