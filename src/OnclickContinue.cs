/*
 * Advances the first-run flow: each of the three input handlers looks up the FirstRunScript on
 * firstRun and calls MainSwitch once, so each press moves it one state forward.
 */
using UnityEngine;

public class OnclickContinue : MonoBehaviour {

	/// <summary> 
	///Unic object that hold the firstRun
	/// </summary>
	[SerializeField]
	public GameObject firstRun;

	void OnMouseDown()  
	{
		FirstRunScript firstrunstate = firstRun.GetComponent<FirstRunScript>();
		firstrunstate.MainSwitch();

	}

	void OnClick()  
	{
		FirstRunScript firstrunstate = firstRun.GetComponent<FirstRunScript>();
		firstrunstate.MainSwitch();

	}

	void OnTouch()  
	{
		FirstRunScript firstrunstate = firstRun.GetComponent<FirstRunScript>();
		firstrunstate.MainSwitch();

	}
	void Update () 
	{

	}
}
