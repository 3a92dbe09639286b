/*
 * Declares a MonoBehaviour whose Start method has no body.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
	void Start ()
	{
	}
}
