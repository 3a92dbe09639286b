using UnityEngine;

/// <summary>
/// Steps the first-run overlay through three panels; reaching the end saves FirstRun as 1 and hides
/// the overlay.
/// </summary>
public class FirstRunScript : MonoBehaviour 
{

	/// <summary> 
	///Unic holds the differences states for the firstrun 
	///1.ConnectFacebook - Connect in the user facebook
	///2.AgeVerify - See the age chose in the state ConnectFacebook
	///3.InApp - To finish, close the Overlay and save the playerprefs number 1 in the FirstRun, that will say that the user already pass the firstRun
	/// </summary>
	[SerializeField]
	public GameObject[] statesObject;

	private enum states {ConnectFacebook,AgeVerify,InApp};
	private states currentState;

	/// <summary> 
	///Unic Overlay to put in fronnt all the interfaces.
	/// </summary>
	[SerializeField]
	public GameObject overlay;



	void Start () 
	{
		// Only exactly 1 hides the overlay; an unset key reads as 0, so the overlay shows.
		if (PlayerPrefs.GetInt ("FirstRun") == 1) //If the user already did the firstrun, the overlay should be hidden.
		{
			for (int i=0; i <statesObject.Length; i++) //hide the states
			{
				GameObject statePanel = statesObject[i];
				statePanel.SetActive (false);
			}
			overlay.SetActive (false);	
		}
		currentState = states.ConnectFacebook;
	}

	/// <summary> 
	/// Switch the state of the firstRun.
	///1.ConnectFacebook - Connect in the user facebook
	///2.AgeVerify - See the age chose in the state ConnectFacebook
	///3.InApp - To finish, close the Overlay and save the playerprefs number 1 in the FirstRun, that will say that the user already pass the firstRun
	/// </summary>
	public void MainSwitch()
	{
		GameObject statePanel;
		// Every panel is hidden first, so at most one is active after the switch.
		for (int i=0; i <statesObject.Length; i++)	//Set all the states as false
		{
			statePanel = statesObject[i];
			statePanel.SetActive (false);
		}
		switch (currentState) 
		{
		case states.ConnectFacebook:
			currentState = states.AgeVerify;				//Put the age selector on over the overlay
			// Panels are picked by index, so statesObject needs at least three entries in this
			// order.
			statePanel = statesObject[1];
			statePanel.SetActive (true);
			break;
		case states.AgeVerify:
			currentState = states.InApp;
			statePanel = statesObject[2];						//Put the Age to play faceboook in front of the overlay
			statePanel.SetActive (true);
			break;
		case states.InApp:
			// The last press hides the overlay without moving the state, so a further press saves
			// again.
			PlayerPrefs.SetInt ("FirstRun", 1);				// save the player all's states right 
			overlay.SetActive(false);
			break;
		}
	}

	void Update () 
	{
//		Just to test
		if (Input.GetKeyDown (KeyCode.J)) 
		{
			// J clears the flag only; the overlay shows again on the next Start.
			PlayerPrefs.DeleteKey("FirstRun");				//to do the test again just delete him here.
		}
	}
}
