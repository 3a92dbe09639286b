/*
 * Animates the displayed candy total, counting from the old amount to the new one over
 * m_counterTimer seconds of unscaled time. Load sets the starting value. UpdateCandyAmount starts
 * the count.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class QuestCandyCounter : MonoBehaviour
{
	[SerializeField]
	private float m_counterTimer = 0.5f;

	private float m_lerp;
	private int m_startingAmount;
	private int m_newAmount;

	private Text m_candyAmount;

	private void Awake()
	{
		// Infinity keeps Update idle until UpdateCandyAmount resets the timer.
		m_lerp = float.PositiveInfinity;
		m_candyAmount = GetComponent<Text>();
	}

	private void Update()
	{
		if (m_lerp > m_counterTimer)
		{
			return;
		}

		// Example: counting from 100 to 150 with a 0.5 s timer shows 125 after 0.25 s.
		m_candyAmount.text = ((int)Mathf.Lerp((float)m_startingAmount, (float)m_newAmount, m_lerp / m_counterTimer)).ToString();

		m_lerp += Time.unscaledDeltaTime;
		if (m_lerp > m_counterTimer)
		{
			// The final frame shows the exact target, and that target becomes the start of the
			// next count.
			m_candyAmount.text = m_newAmount.ToString();
			m_startingAmount = m_newAmount;
		}
	}

	public void Load()
	{
		m_startingAmount = UserManager.PlayerInfo.Candy;
		m_candyAmount.text = m_startingAmount.ToString();
	}

	public void UpdateCandyAmount()
	{
		m_newAmount = UserManager.PlayerInfo.Candy;
		m_lerp = 0;
	}
}
