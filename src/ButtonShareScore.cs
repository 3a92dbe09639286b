/*
 * Shares the current level's score on Facebook when the attached button is clicked. PublishScore
 * fills the localized description with the score and stage and records a click analytics event. If
 * there is no access token it starts a login; otherwise it suggests a feed post whose link carries
 * the score, stage and language. PostCallback shows an error popup on failure, and otherwise
 * records a posted event unless the result says cancelled.
 */
using Facebook.Unity;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class ButtonShareScore : MonoBehaviour {

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(PublishScore);
	}

	/// <summary>
	/// Removes every occurrence of placeHolder and inserts newText once, at the index of the first
	/// occurrence; for example, "Got XXX!" with "120" becomes "Got 120!".
	/// </summary>
	void ChangeText(ref string originalText, string placeHolder, string newText)
	{
		var placeHolderIndex = originalText.IndexOf (placeHolder);
		originalText = originalText.Replace (placeHolder, string.Empty).Insert (placeHolderIndex, newText);
	}

	public void PublishScore()
	{
		string description = ScriptLocalization.Get("FacebookShareDescription");
		ChangeText (ref description, "XXX", LevelManager.Instance.CurrentLevel().levelInfo.Score.ToString());
		ChangeText (ref description, "YY", LevelManager.Instance.CurrentStage);
		UnityAnalyticsCustomEvents.ClickedPostToFacebook(LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName, LevelManager.Instance.CurrentLevel().levelInfo.Score, LevelManager.Instance.NumberOfStarsThisPlay);

        // Without a token, this press only logs in, and no post is made from it.
        if(AccessToken.CurrentAccessToken == null)
		{
			FacebookManager.Instance.LogIn();
		}
		else
		{
			string link = "http://www.selsaza.example/cebolinhaShare?";
			link += "points=" + LevelManager.Instance.CurrentLevel().levelInfo.Score.ToString();
			link += "&level=" + LevelManager.Instance.CurrentStage;
			link += "&locale=" + LocalizationManager.CurrentLanguageCode;

			FacebookManager.Instance.SuggestPostToFeed(
				Facebook.Unity.AccessToken.CurrentAccessToken.UserId, new System.Uri(link), description,
				ScriptLocalization.Get("JimmyFiveBrickBreakerText"), ScriptLocalization.Get("FacebookShareTitle"), new System.Uri("http://www.selsaza.example/cebolinha-icon.png"), string.Empty, string.Empty, string.Empty,
				"points_share", null, PostCallback);
		}
	}

    void PostCallback(IResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            PopupCanvasManager.Instance.ShowCGenericError("FacebookError");
            Debug.LogError(result.Error);
        }
        else if (result.ResultDictionary != null)
        {
            var resultDictionary = result.ResultDictionary;
            // A missing cancelled key counts as a completed post.
            if (!resultDictionary.ContainsKey("cancelled") || !bool.Parse(resultDictionary["cancelled"].ToString()))
            {
                UnityAnalyticsCustomEvents.PostedToFacebook(LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName, LevelManager.Instance.CurrentLevel().levelInfo.Score, LevelManager.Instance.NumberOfStarsThisPlay);
            }
        }
    }
}
