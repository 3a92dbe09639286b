/*
 * Turns on the first level of three child Toggle stars and turns off the rest; a level of 0 or -1
 * clears all of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssistStarsLightUp : MonoBehaviour 
{
	[SerializeField]
	private Toggle[] stars;
	
	private void Awake()
	{
		stars = GetComponentsInChildren<Toggle> ();
	}
	
	public void UpdateStars(int level)
	{
		for (int i = 0; i < 3; i++) {
			if (i < level) {
				stars[i].isOn = true;
			} else {
				stars[i].isOn = false;
			}
		}
	}
}
