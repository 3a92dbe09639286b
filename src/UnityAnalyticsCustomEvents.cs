/*
 * Static helpers that turn game events into Unity Analytics calls: user gender and birth year, the
 * standard level start, complete, quit and fail events, store clicks, real and soft purchase
 * failures, assist unlocks and upgrades, team lineups, social posts, lives, and ad and video
 * events. Each method builds a new parameter dictionary, often adding values read from
 * UserManager.PlayerInfo, LevelManager or TeamSelectionMenuUI, and sends it. Some event names are
 * built from arguments, such as a star count, a life count or an assist name, so each such value
 * becomes a separate event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using Unibill;

//http://docs.unity3d.com/ScriptReference/Analytics.Analytics.CustomEvent.html
public class UnityAnalyticsCustomEvents
{
	/// <summary>
	/// genderStr must be non-empty because its first character is indexed directly. Only a leading
	/// M or F, in either case, maps to a gender, and anything else reports Unknown.
	/// </summary>
	public static void LogGender(string genderStr)
	{
		AnalyticsResult res;
		Gender gender = Gender.Unknown;
		if (genderStr[0] == 'M' || genderStr[0] == 'm') {
			gender = Gender.Male;
		} else if (genderStr[0] == 'F' || genderStr[0] == 'f') {
			gender = Gender.Female;
		}
		res = Analytics.SetUserGender(gender);
		// The result is logged together with the raw input string.
		Debug.Log ("LogGender(" + genderStr + "): " + res.ToString());
	}

	public static void LogBirthYear(string birthday)
	{
		AnalyticsResult res;
		// Expects exactly three slash-separated pieces and takes the third as the year. Any other
		// count reports InvalidData without calling Analytics, and a non-numeric third piece makes
		// Convert.ToInt32 throw a FormatException.
		string[] pieces = birthday.Split('/');
		if (pieces.Length == 3) {
			res = Analytics.SetUserBirthYear(System.Convert.ToInt32(pieces[2]));
		} else {
			res = AnalyticsResult.InvalidData;
		}
		Debug.Log ("LogBirthYear(" + birthday + "): " + res.ToString());
	}

	public static void LogBirthYear(int birthYear)
	{
		AnalyticsResult res = Analytics.SetUserBirthYear(birthYear);
		Debug.Log ("LogBirthYear(" + birthYear + "): " + res.ToString ());
	}

	public static void StartLevel() {
		// The level name joins the current stage and the level asset name with a space; the other
		// fields come from the current level and from LevelManager's lives.
		string levelName = LevelManager.Instance.CurrentStage + " " + LevelManager.Instance.CurrentLevel().LevelAssetName;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("levelValue", LevelManager.Instance.CurrentLevel().levelValue);
		dics.Add ("lives", LevelManager.Instance.Lives);
		dics.Add ("levelStatus", LevelManager.Instance.CurrentLevel().levelInfo.Status);
		dics.Add ("timesPlayed", LevelManager.Instance.CurrentLevel().levelInfo.NumberOfTimesPlayed);
		UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelStart(levelName, dics);
	}

	/// <summary>
	/// Sends two events. The first is the standard LevelComplete, which carries the stats without
	/// candyGained. The second is a custom event named by the star count, which adds levelName and
	/// candyGained but leaves stars out.
	/// </summary>
	public static void WonLevel(int candyGained = 0, int length = 0, string levelName = "", int levelValue = -1, int livesLost = 0, int maxCombo = 0, 
			int powerDownCollected = 0, int powerUpCollected = 0, int powerUpSpawned = 0, int score = 0, int stars = 0) {
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("length", length);
		dics.Add ("levelValue", levelValue);
		dics.Add ("livesLost", livesLost);
		dics.Add ("maxCombo", maxCombo);
		dics.Add ("powerDownCollected", powerDownCollected);
		dics.Add ("powerUpSpawned", powerUpSpawned);
		dics.Add ("powerUpCollected", powerUpCollected);
		dics.Add ("score", score);
		dics.Add ("stars", stars);
		res = UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelComplete(levelName, dics);

		// For example, stars = 3 gives the event name won_with_stars_3, so each star count is
		// tracked separately.
		string customLevelName = ("won_with_stars_"+ stars);
		dics = new Dictionary<string, object>();
		dics.Add ("levelName", levelName);
		dics.Add ("candyGained", candyGained);
		dics.Add ("length", length);
		dics.Add ("levelValue", levelValue);
		dics.Add ("livesLost", livesLost);
		dics.Add ("maxCombo", maxCombo);
		dics.Add ("powerDownCollected", powerDownCollected);
		dics.Add ("powerUpSpawned", powerUpSpawned);
		dics.Add ("powerUpCollected", powerUpCollected);
		dics.Add ("score", score);
		res = Analytics.CustomEvent(customLevelName, dics);
	}

	/// <summary>
	/// LevelQuit and LostLevel build the same payload, including powerDownSpawned, which WonLevel
	/// lacks; they differ only in the standard event they send.
	/// </summary>
	public static void LevelQuit(int length = 0, string levelName = "", int levelValue = -1, int livesLost = 0, int maxCombo = 0, 
			int powerDownCollected = 0, int powerDownSpawned = 0, int powerUpCollected = 0, int powerUpSpawned = 0, int score = 0) {
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("length", length);
		dics.Add ("levelValue", levelValue);
		dics.Add ("livesLost", livesLost);
		dics.Add ("maxCombo", maxCombo);
		dics.Add ("powerDownSpawned", powerDownSpawned);
		dics.Add ("powerDownCollected", powerDownCollected);
		dics.Add ("powerUpSpawned", powerUpSpawned);
		dics.Add ("powerUpCollected", powerUpCollected);
		dics.Add ("score", score);
		res = UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelQuit(levelName, dics);
	}

	public static void LostLevel(int length = 0, string levelName = "", int levelValue = -1, int livesLost = 0, int maxCombo = 0, 
			int powerDownCollected = 0, int powerDownSpawned = 0, int powerUpCollected = 0, int powerUpSpawned = 0, int score = 0) {
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("length", length);
		dics.Add ("levelValue", levelValue);
		dics.Add ("livesLost", livesLost);
		dics.Add ("maxCombo", maxCombo);
		dics.Add ("powerDownSpawned", powerDownSpawned);
		dics.Add ("powerDownCollected", powerDownCollected);
		dics.Add ("powerUpSpawned", powerUpSpawned);
		dics.Add ("powerUpCollected", powerUpCollected);
		dics.Add ("score", score);
		res = UnityEngine.Analytics.Experimental.AnalyticsEvent.LevelFail(levelName, dics);
	}

	/// <summary>
	/// Forwards a real-money transaction; receipt and signature are optional and are passed through
	/// as given.
	/// </summary>
	public static void Purchase(string productId, decimal price, string currency, string receipt = null, string signature = null) {
		AnalyticsResult res = Analytics.Transaction(productId, price, currency, receipt, signature);
	}

	/// <summary>
	/// AssistButton passes the same string, such as type_level or type_unlock, as both the item id
	/// and the item name.
	/// </summary>
	public static void PurchaseAttempt(UnityEngine.Analytics.Experimental.StoreType type, string itemId, string itemName)
	{
		//This is just stupid, but it fixes the issue of CS0176
		UnityEngine.Analytics.Experimental.StoreType storeType = type;
		//End workaround
		string strId = itemId;
		string strName = itemName;

		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		// Remaining candy is read at call time, so its value depends on whether the caller logs
		// before or after spending.
		dics.Add("remainingCandy", UserManager.PlayerInfo.Candy);
		dics.Add("completedStages", UserManager.PlayerInfo.CompletedStages);

		res = UnityEngine.Analytics.Experimental.AnalyticsEvent.StoreItemClick(storeType, strId, strName, dics);
	}
	
	public static void PurchaseFailed(string productId, PurchaseFailureReason reason) {
		string transaction_failed = "transaction_failed";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		// The product id is sent under the key "string", and the failure reason is sent as its
		// enum name.
		dics.Add("string", productId);
		dics.Add("reason", reason.ToString());
		res = Analytics.CustomEvent(transaction_failed, dics);
	}

	/// <summary>
	/// Adds the current candy balance to the payload; reason defaults to OUT_OF_CANDY, which is the
	/// only value AssistButton passes.
	/// </summary>
	public static void SoftPurchaseFailed (string productId, string reason = "OUT_OF_CANDY") {
		string soft_transaction_failed = "soft_transaction_failed";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("string", productId);
		dics.Add("reason", reason);
		dics.Add("remainingCandy", UserManager.PlayerInfo.Candy);
		res = Analytics.CustomEvent(soft_transaction_failed, dics);
	}

	public static void SessionLength(int sessionLength)
	{
		// The length is sent exactly as given, in whatever unit the caller uses.
		string session_length = "session_length";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("length", sessionLength);
		res = Analytics.CustomEvent(session_length, dics);
	}

	/// <summary>
	/// Sends one event per assist, named team_lineup_ plus the assist type, carrying the level
	/// saved for that assist; an empty list sends nothing.
	/// </summary>
	public static void TeamLineup(string levelName, List<t_AssistType> assists)
	{
		AnalyticsResult res;
		for (int j = 0; j < assists.Count; j++) {
			Dictionary<string, object> dics = new Dictionary<string, object> ();
			dics.Add ("levelName", levelName);
			int level = (int)UserManager.PlayerInfo.Assists.get (assists [j]);
			dics.Add ("assistLevel", level);
			res = Analytics.CustomEvent ("team_lineup_" + assists [j].ToString (), dics);
		}
	}

	/// <summary>
	/// The assist name becomes part of the event id, so each assist is counted separately;
	/// AssistButton passes CompletedStages as completedLevels.
	/// </summary>
	public static void UnlockAssist(string assistName, int completedLevels) {
		string id = "assist_candy_unlock_"+assistName;
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("completedLevels", completedLevels);
		dics.Add("remainingCandy", UserManager.PlayerInfo.Candy);
		res = Analytics.CustomEvent(id, dics);
	}

	/// <summary>
	/// AssistButton sends this each time it saves a level, with that new level as
	/// currentUpgradeLevel.
	/// </summary>
	public static void UpgradeAssist(string assistName, int currentUpgradeLevel, int completedLevels) {
		string id = "assist_upgrade_"+assistName;
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("currentUpgradeLevel", currentUpgradeLevel);
		dics.Add("completedLevels", completedLevels);
		dics.Add("remainingCandy", UserManager.PlayerInfo.Candy);
		res = Analytics.CustomEvent(id, dics);
	}

	/// <summary>
	/// ClickedPostToFacebook and PostedToFacebook send the same fields under different event ids.
	/// </summary>
	public static void ClickedPostToFacebook(string levelName, int score, int stars){
		string id = "facebook_post_click";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("levelName", levelName);
		dics.Add("score", score);
		dics.Add ("stars", stars);
		res = Analytics.CustomEvent(id, dics);
	}

	public static void PostedToFacebook(string levelName, int score, int stars){
		string id = "facebook_post";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add("levelName", levelName);
		dics.Add("score", score);
		dics.Add ("stars", stars);
		res = Analytics.CustomEvent(id, dics);
	}

	/// <summary>
	/// teamMembers and teamCost come from the current TeamSelectionMenuUI; watchedVideo true is
	/// recorded as Free, and false as Payed.
	/// </summary>
	public static void LevelGotLife(string levelName, int levelValue, int score, int length, bool watchedVideo = false)
	{
		// A single id covers both kinds of life, and the watchedVideo field tells them apart.
		string id = "level_buy_life";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("length", length);
		dics.Add ("levelName", levelName);
		dics.Add ("levelValue", levelValue);
		dics.Add ("rawScore", score);
		dics.Add ("teamMembers", TeamSelectionMenuUI.Instance.GetCurrentNumberOfMembers());
		dics.Add ("teamCost", TeamSelectionMenuUI.Instance.GetCurrentTeamCost());
		dics.Add("remainingCandy", UserManager.PlayerInfo.Candy);
		dics.Add ("watchedVideo", watchedVideo ? "Free" : "Payed");
		
		res = Analytics.CustomEvent (id, dics);
	}

	/// <summary>
	/// Sends the level stats together with team size and cost, without the candy balance or how a
	/// life would be paid.
	/// </summary>
	public static void DontBuyLife(string levelName, int levelValue, int score, int length)
	{
		string id = "level_didnt_buy_life";
		AnalyticsResult res;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("length", length);
		dics.Add ("levelValue", levelValue);
		dics.Add ("rawScore", score);
		dics.Add ("teamMembers", TeamSelectionMenuUI.Instance.GetCurrentNumberOfMembers());
		dics.Add ("teamCost", TeamSelectionMenuUI.Instance.GetCurrentTeamCost());
		
		res = Analytics.CustomEvent (id, dics);
	}

	public static void RefundLevelLives(string levelName, int levelValue, int lives, int score)
	{
		// For example, lives = 2 gives the id refund_level_lives_2.
		string id = "refund_level_lives_" + lives;
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("levelName", levelName);
		dics.Add ("levelValue", levelValue);
		dics.Add ("score", score);

		Analytics.CustomEvent (id, dics);
	}

	public static void MapBuyThreeLives()
	{
		// Records a candy purchase from the map, together with the balance and completed stages at
		// call time.
		string id = "buy_lives_in_map_with_candy";
		Dictionary<string,object> dics = new Dictionary<string, object>();
		dics.Add ("remainingCandy", UserManager.PlayerInfo.Candy);
		dics.Add ("completedStages", UserManager.PlayerInfo.CompletedStages);
		
		Analytics.CustomEvent (id, dics);
	}

	public static void InterstitialBannerShown()
	{
		// Passing null sends only the event name with no parameters, as the other banner and
		// rewarded-video events below also do.
		Analytics.CustomEvent("interstitial_banner_shown", null);
	}

	public static void InterstitialBannerClicked()
	{
		Analytics.CustomEvent("interstitial_banner_clicked", null);
	}

	public static void InterstitialBannerClosed()
	{
		Analytics.CustomEvent("interstitial_banner_closed", null);
	}
	public static void InterstitialBannerLoadFailed(string error)
	{
	}

	public static void RewardedVideoStarted()
	{
		Analytics.CustomEvent("rewarded_video_started", null);
	}
	
	public static void RewardedVideoFinished()
	{
		Analytics.CustomEvent("rewarded_video_finished", null);
	}

	public static void RewardedVideoClicked()
	{
		Analytics.CustomEvent("rewarded_video_clicked", null);
	}
	
	public static void RewardedVideoInterrupted()
	{
		Analytics.CustomEvent("rewarded_video_interrupted", null);
	}
	
	public static void BannerShown()
	{
		Analytics.CustomEvent("banner_shown", null);
	}
	
	public static void BannerClicked()
	{
		Analytics.CustomEvent("banner_clicked", null);
	}
	
	public static void BannerClosed()
	{
		Analytics.CustomEvent("banner_closed", null);
	}

	public static void MediumBannerShown ()
	{
		Analytics.CustomEvent ("medium_banner_shown", null);
	}

	public static void MediumBannerClicked ()
	{
		Analytics.CustomEvent ("medium_banner_clicked", null);
	}

	public static void MediumBannerClosed ()
	{
		Analytics.CustomEvent ("medium_banner_closed", null);
	}

	public static void VideoOffered(AdLocation location)
	{
		string id = "video_offered";
		Dictionary<string, object> dics = new Dictionary<string, object>();
		// The ad location is sent as its enum name; VideoWatched and VideoSkipped follow the same
		// shape.
		dics.Add ("location", location.ToString ());
		Analytics.CustomEvent (id, dics);
	}

	public static void VideoWatched(AdLocation location)
	{
		string id = "video_watched";
		Dictionary<string, object> dics = new Dictionary<string, object>();
		dics.Add ("location", location.ToString ());
		Analytics.CustomEvent (id, dics);
	}

	public static void VideoSkipped(AdLocation location)
	{
		string id = "video_skipped";
		Dictionary<string, object> dics = new Dictionary<string, object>();
		dics.Add ("location", location.ToString ());
		Analytics.CustomEvent (id, dics);
	}
}
