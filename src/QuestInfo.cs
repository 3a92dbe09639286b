/*
 * Serialized settings for one quest: the player-prefs condition and its expected value, the
 * reward, and the daily flag.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestInfo
{
	[SerializeField]
	private string m_conditionPrefsKey;
	public string ConditionPrefsKey
	{
		get
		{
			return "player_info_" + m_conditionPrefsKey;
		}
	}

	public string ExpectedResult;
	public int CandyReward;
	public bool Daily;
	public PrefsKeyType KeyType;
}
