/*
 * Counts a Facebook login as progress: when the quest line is enabled while already logged in, or
 * when FacebookManager raises OnLogin, it adds one unit of progress unless the saved quest state
 * is COMPLETED. It subscribes in OnEnable and unsubscribes in OnDisable.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;

public class FacebookLoginQuest : QuestProgressLine
{
	private void OnEnable()
	{
		base.OnEnable();
		if (FB.IsLoggedIn)
		{
			if (PlayerPrefs.GetString(QuestKey, (QuestLine.State.NEW).ToString()) != (QuestLine.State.COMPLETED).ToString())
			{
				UpdateProgress(1f);
			}
		}
		FacebookManager.OnLogin += OnLogin;
	}

    private void OnDisable()
    {
        base.OnDisable();

        FacebookManager.OnLogin -= OnLogin;
    }

    private void OnLogin()
    {
		if (FB.IsLoggedIn)
		{
			if (PlayerPrefs.GetString(QuestKey, (QuestLine.State.NEW).ToString()) != (QuestLine.State.COMPLETED).ToString())
			{
				UpdateProgress(1f);
			}
		}
	}
}
