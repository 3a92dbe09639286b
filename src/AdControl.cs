/*
 * Asks the shared AdManager, when enabled, to show a banner, medium or interstitial ad as chosen,
 * and when disabled with hideOnDisable set, to hide every ad; nothing happens while
 * AdManager.Instance is null.
 */
using UnityEngine;

public class AdControl : MonoBehaviour 
{
	public enum AdType
	{
		banner,
		medium,
		interstitial
	}
	
	public enum Action
	{
		Show=0,
		Hide
	}

	public AdType adType = AdType.banner;
	public Action action = Action.Show;

	public bool hideOnDisable = false;

	
	void OnEnable()
	{
		AdManager adManager = AdManager.Instance;

		if(adManager != null )
		{
			if(action == AdControl.Action.Show)
			{
				switch(adType)
				{
				case AdType.banner:
					adManager.ShowBanner();
					break;

				case AdType.medium:
					adManager.ShowMedium();
					break;

				case AdType.interstitial:
					adManager.ShowInterstitial();
					break;
				}
			}
		}
	}

	void OnDisable()
	{
		if( AdManager.Instance != null && hideOnDisable )
		{
			AdManager.Instance.HideAll();
		}

	}
	
}
