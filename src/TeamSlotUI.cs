/*
 * One slot of the team picker, showing a padlock, a member image and an unlock price, and passing
 * unlock clicks with its price to TeamSelectionMenuUI.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamSlotUI : MonoBehaviour
{
	[SerializeField]	private Image m_padlock;
	[SerializeField]	private Image m_teamMember;
	[SerializeField]	private Text m_priceText;
	[SerializeField]	private int m_price = 800;

	public Text PriceText
	{
		get
		{
			return m_priceText;
		}
	}

	public t_AssistType Type { get; private set; }

	public Image TeamMember
	{
		get
		{
			return m_teamMember;
		}
	}

	public Image Padlock
	{
		get
		{
			return m_padlock;
		}
	}

	private void Start()
	{
		m_priceText.text = m_price + string.Empty;
	}

	public void UnlockSlot()
	{
		TeamSelectionMenuUI.Instance.UnlockSlot(m_price);
	}

	/// <summary>
	/// The menu reads an enabled member image as an occupied slot, so clearing disables it as well
	/// as resetting Type.
	/// </summary>
	public void Clear()
	{
		Type = t_AssistType.None;
		TeamMember.enabled = false;
	}

	public void SetType(t_AssistType inType, Sprite sprite)
	{
		Type = inType;
		TeamMember.sprite = sprite;
		TeamMember.enabled = true;
	}
}
