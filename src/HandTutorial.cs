/*
 * Counts clicks and A/D/arrow key presses while the tutorial hand shows. After more than
 * countTouchMax inputs (the sixth, with 5) it plays both hand animations and removes itself.
 */
using UnityEngine;

public class HandTutorial : MonoBehaviour {

	[SerializeField]
    private GameObject m_handRight;
	[SerializeField]
    private GameObject m_handLeft;
	private int count;

	/// <summary>
	/// Static, so once it is hidden, every later instance hides on its first Update.
	/// </summary>
	private static bool visible = true;
	public int countTouchMax = 5;

	// Update is called once per frame
	public void Update () {
		if (visible)
		{
			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.LeftArrow)|| Input.GetKeyDown(KeyCode.RightArrow))
			{
				count++;
				if (count > countTouchMax)
				{
					visible = false;
					HideHandTutorial();
				}
			}
		}
		else
		{
			HideHandTutorial();
		}

		// The J key clears the saved "PassTutorial" key.
		if (Input.GetKeyDown(KeyCode.J))
		{
			PlayerPrefs.DeleteKey("PassTutorial");
		}
	}

	public void HideHandTutorial()
	{
		// Destroy takes effect at the end of the frame, so the animations below still start.
		Destroy(this);
		m_handLeft.GetComponent<Animation>().Play();
		m_handRight.GetComponent<Animation>().Play();
	}
}
