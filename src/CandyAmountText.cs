/*
 * Keeps the attached Text showing the player's candy balance: it writes the current value on
 * enable, then follows CandyManager's balance-change event until disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Text))]
public class CandyAmountText : MonoBehaviour 
{
	private void OnEnable()
	{
		OnCandyBalanceChanged(UserManager.PlayerInfo.Candy);
		CandyManager.OnCandyBalanceChanged += OnCandyBalanceChanged;
	}

	private void OnDisable()
	{
		CandyManager.OnCandyBalanceChanged -= OnCandyBalanceChanged;
	}

	private void OnCandyBalanceChanged(int candyBalance)
	{
		GetComponent<Text>().text = candyBalance.ToString();
	}

}
