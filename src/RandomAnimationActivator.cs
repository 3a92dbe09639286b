/*
 * Waits a random idle time between the minimum and maximum, then plays the legacy Animation
 * component on the animator's object if there is one, and repeats for as long as the object is
 * active.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimationActivator : ActivatableObject {

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private float MinimumIdleTime = 2f;

	[SerializeField]
	private float MaximumIdleTime = 5f;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(AnimateRandomly());
		if (animator == null)
		{
			// The first play comes after at least one wait, so the fallback lookup runs before the
			// coroutine needs the animator.
			animator = GetComponent<Animator>();
		}
	}


	IEnumerator AnimateRandomly()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(MinimumIdleTime, MaximumIdleTime));
			Debug.LogWarning("Playing Fish!");
			if (animator != null && animator.GetComponent<Animation>() != null)
			{
				animator.GetComponent<Animation>().Play();
			}
		}
	}
}
