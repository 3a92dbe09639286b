/*
 * Holds a serialized reference to a blocker object and has no behaviour of its own.
 */
using UnityEngine;

public class InterstitialBlocker : MonoBehaviour 
{
	[SerializeField] private GameObject m_blocker;
}
