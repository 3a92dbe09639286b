/*
 * Declares parameterless callbacks for activating and deactivating runnables, and the four
 * ABStatus states.
 */
using ArabicSupport;
using InfimaGames;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.UI;

public delegate void OnActivateRunnables();
public delegate void OnDeactivateRunnables();

#region PUBLIC_ENUM
public enum ABStatus
{
	IDLE,
	CHECKING_EVENTS,
	ACTIVATING_EVENTS,
	LOCKED_BY_EVENTS
}
#endregion
