/*
 * Options for analytics triggers: how conditions combine, which lifecycle event fires, comparison
 * operators, and what kind of source starts a trigger.
 */
namespace UnityEngine.Analytics.Experimental.Tracker
{
	public enum TriggerBool
	{
		All,
		Any,
		None
	}

	public enum TriggerLifecycleEvent
	{
		None,
		Awake,
		Start,
		OnEnable,
		OnDisable,
		OnApplicationPause,
		OnApplicationUnpause,
		OnDestroy
	}

	public enum TriggerOperator
	{
		Equals,
		DoesNotEqual,
		IsGreaterThan,
		IsGreaterThanOrEqualTo,
		IsLessThan,
		IsLessThanOrEqualTo,
		/// <summary>
		/// Of the two range operators, IsBetweenOrEqualTo is the one whose name includes the
		/// endpoints.
		/// </summary>
		IsBetween,
		IsBetweenOrEqualTo
	}

	public enum TriggerType
	{
		Lifecycle,
		External,
		Timer,
		ExposedMethod
	}
}
