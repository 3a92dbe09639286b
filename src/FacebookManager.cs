using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Singleton that starts the Facebook SDK, logs the player in and out, posts to the feed and gives
/// the candy reward for inviting friends. It lives in the first scene and is kept across scenes by
/// the DontDestroyOnLoad component.
/// </summary>
public class FacebookManager : MonoBehaviour
{
	public delegate void General();
	/// <summary>
	/// Raised after a login, once FB.IsLoggedIn is true.
	/// </summary>
	public static event General OnLogin;
	/// <summary>
	/// Raised after a logout, once FB.IsLoggedIn is false.
	/// </summary>
	public static event General OnLogout;

	public static FacebookManager Instance { get; private set; }

	/// <summary>
	/// Candy given for each friend an invite reaches, on the first rewarded invite of a day.
	/// </summary>
	[SerializeField]
	private int m_candyPerInvitedFriend = 10;

	void Awake()
	{
		// A second instance destroys its own GameObject, so the SDK is started and the invite
		// reward is given only once.
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;

		FacebookInviteButton.OnInvitedFriends += GiveInviteReward;
		FB.Init();
	}

	void OnDestroy()
	{
		FacebookInviteButton.OnInvitedFriends -= GiveInviteReward;
	}

	public void LogIn()
	{
		FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, LoginCallback);
	}

	/// <summary>
	/// A cancelled login leaves the player logged out and raises nothing.
	/// </summary>
	void LoginCallback(ILoginResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			PopupCanvasManager.Instance.ShowCGenericError("FacebookError");
			Debug.LogError(result.Error);
		}
		else if (FB.IsLoggedIn)
		{
			if (OnLogin != null)
			{
				OnLogin();
			}
		}
	}

	public void Logout()
	{
		FB.LogOut();

		if (OnLogout != null)
		{
			OnLogout();
		}
	}

	/// <summary>
	/// Hands the post on to the SDK's feed dialog; the callback gets the SDK's result.
	/// </summary>
	public void SuggestPostToFeed(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties,
		FacebookDelegate<IShareResult> callback)
	{
		FB.FeedShare(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference,
			properties, callback);
	}

	/// <summary>
	/// The first invite of a calendar day that reaches at least one friend gives
	/// m_candyPerInvitedFriend candy per friend; later invites that day give nothing. The reward
	/// and the time it was consumed are kept on the player and saved with the candy.
	/// </summary>
	void GiveInviteReward(int inInvitedFriends)
	{
		if (inInvitedFriends <= 0 || UserManager.PlayerInfo.LastInviteFriendRewardConsumed.Date >= DateTime.Now.Date)
		{
			return;
		}

		int reward = inInvitedFriends * m_candyPerInvitedFriend;
		UserManager.PlayerInfo.LastInviteFriendRewardConsumed = DateTime.Now;
		UserManager.PlayerInfo.CandyRewardFromFriendInvite = reward;
		CandyManager.Instance.AddCandyFree(reward, true);
	}
}
