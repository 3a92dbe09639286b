/*
 * Forwards a press on this object to the AgeCount on ageC, passing its own dec flag and step
 * number, so several arrow objects can drive one shared age counter.
 */
using UnityEngine;

public class AgeSelect : MonoBehaviour {

	[SerializeField]
	private GameObject ageC;

	public bool dec;

	public int number; // Can you get -1 and +1

	 private void OnMouseDown()
	{
		AgeCount ageCount = ageC.GetComponent<AgeCount>();
		ageCount.InputCountAge (dec, number);
	}

	 private void OnClick()  
	{
		AgeCount ageCount = ageC.GetComponent<AgeCount>();
		ageCount.InputCountAge (dec, number);
	}

	 private void OnTouch()  
	{
		AgeCount ageCount = ageC.GetComponent<AgeCount>();
		ageCount.InputCountAge (dec, number);
	}
}
