/*
 * Keeps this object active only when the player has removed ads, and re-checks when the remove-ads
 * purchase event fires.
 */
using UnityEngine;

public class SceneTitle : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		CheckIfShouldEnableTitle();

		// The object stays subscribed even while inactive, so a later purchase can reactivate it.
		CandyManager.OnRemoveAdsPurchase += CheckIfShouldEnableTitle;
	}

	void OnDestroy()
	{
		CandyManager.OnRemoveAdsPurchase -= CheckIfShouldEnableTitle;
	}

	void CheckIfShouldEnableTitle()
	{
		if(UserManager.PlayerInfo.RemovedAds)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
