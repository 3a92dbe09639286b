/*
 * Pops the object's vertical scale from 0 up to maxY and back, with a circular ease over duration
 * seconds each way and a hold of delay seconds at the top.
 */
using System.Collections;
using UnityEngine;
using I2.Loc;

public class ScoreModifier : MonoBehaviour
{
	[SerializeField]
	public float maxY;
	private bool Animating = false;
	private float timer = 0f;
	[SerializeField]
	public float duration = 0.25f;
	[SerializeField]
	public float delay = 0.5f;
	/// <summary>
	/// Always true here, so both ease phases use unscaled time. The hold at the top uses
	/// WaitForSeconds, which uses scaled time.
	/// </summary>
	bool TimescaleIndependent = true;

    private void Awake()
    {
    }

	public void AnimateScore()
	{
		if (!Animating)
		{
			StartCoroutine("Scale");
		}
		else
		{
			// A call during the animation restarts the timer of the current phase, so a repeated
			// score lengthens the pop instead of starting a second coroutine.
			timer = 0;
		}
	}

	IEnumerator Scale()
	{
		Animating = true;
		timer = 0;

		transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);				

		while (timer < duration)
		{
			var yShift = (float)AuthenticMotion.Ease(timer, 0, maxY, duration, EaseType.CIRCULAR);
			transform.localScale = new Vector3(transform.localScale.x, yShift, transform.localScale.z);
			timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
			yield return null;
		}

		// Snaps to the exact peak, since the last eased frame stops short of the end.
		transform.localScale = new Vector3(transform.localScale.x, maxY, transform.localScale.z);
		yield return new WaitForSeconds(delay);
		timer = 0;

		while (timer < duration)
		{
			var yShift = (float)AuthenticMotion.Ease(timer, maxY, 0, duration, EaseType.CIRCULAR);
			transform.localScale = new Vector3(transform.localScale.x, yShift, transform.localScale.z);
			timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
			yield return null;
		}

		transform.localScale = new Vector3(transform.localScale.x, 0, transform.localScale.z);

		Animating = false;
    }
}
