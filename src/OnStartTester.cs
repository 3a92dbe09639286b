/*
 * Holds one text string that is set in the Inspector.
 */
using UnityEngine;

public class OnStartTester : MonoBehaviour 
{
	[SerializeField]
	public string OnStartText;
}
