/*
 * Drives one assist's unlock and upgrade button. Start shows the price and stars for the saved
 * status and level. A click in UpgradeAssist marks this instance and puts the localized confirm
 * text in the static ConfirmPanelText, which AssistConfirmPanel shows. The static OnConfirmBuy and
 * OnCancel events of AssistButtonConfirm reach every enabled button, so m_clickedOnMe picks out
 * the clicked one. A confirm either unlocks a locked assist for prices[0] or raises its level by
 * one for prices[level + 1], then reloads the parent AssistManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssistButton : MonoBehaviour
{
	[SerializeField]
	public int[] prices;
	[SerializeField]
	public t_AssistType type;
	[SerializeField]
	public Text priceText;
	[SerializeField]
	private AssistStarsLightUp stars;
	
	
	private bool m_clickedOnMe = false;
	
	public static string ConfirmPanelText { get; private set; }
	
	public void Start()
	{
		t_CharacterStatus status = GetAssistStatus();
		if (status == t_CharacterStatus.UNAVAILABLE) {
			UnableAssist();
			SetAssistLevel(0);
		} else if (status == t_CharacterStatus.LOCKED) {
			SetAssistLevel(-1);
		} else {
			t_AssistLevel assistLevel = GetAssistLevel ();
			SetAssistLevel ((int)assistLevel);
		}
	}
	
	void OnEnable()
	{
		// Subscribing only while enabled means buttons hidden by UnableAssist, or by reaching
		// level 3, stop reacting to confirms.
		AssistButtonConfirm.OnConfirmBuy += this.ConfirmBuyingAssist;
		AssistButtonConfirm.OnCancel += this.Cancel;
	}
	
	void OnDisable()
	{
		AssistButtonConfirm.OnConfirmBuy -= this.ConfirmBuyingAssist;
		AssistButtonConfirm.OnCancel -= this.Cancel;
	}
	
	private void Cancel()
	{
		m_clickedOnMe = false;
	}
	
	private void ConfirmBuyingAssist()
	{
		if (m_clickedOnMe) {
			t_CharacterStatus status = GetAssistStatus();
			if (status == t_CharacterStatus.UNAVAILABLE) {
				UnableAssist();
			} else if (status == t_CharacterStatus.LOCKED) {
				UnlockAssist();
			} else {
				int upgradeLevel = (int)GetAssistLevel();
				// For example, at level 1 this reads prices[2], and the new level becomes 2.
				int price = prices [upgradeLevel + 1];
				upgradeLevel++;
				if (upgradeLevel > 3) {
					Debug.LogError("Invalid upgrade to level " + upgradeLevel + " on assist " + type);
				} else {
					UnityAnalyticsCustomEvents.PurchaseAttempt(UnityEngine.Analytics.Experimental.StoreType.Soft, type + "_" + upgradeLevel, type + "_" + upgradeLevel);
					if (CandyManager.Instance.SpendCandyAmountCheck(price)) {
						AudioManager.Instance.PlayButtonSFX(ButtonSFX.BUY_UPGRADE);
						SetAssistLevel (upgradeLevel);
					} else {
						UnityAnalyticsCustomEvents.SoftPurchaseFailed(type + "_" + upgradeLevel, "OUT_OF_CANDY");
						PopupCanvasManager.Instance.ShowBuyCandyPopup ();
					}
				}
			}
			// Runs after every outcome, including a failed spend, so the info panel matches the
			// saved state.
			base.gameObject.GetComponentInParent<AssistManager>().Reload();
			m_clickedOnMe = false;
		}
	}
	
	public t_AssistLevel GetAssistLevel()
	{
		t_AssistLevel assistLevel = UserManager.PlayerInfo.Assists.get (type);
		// An out-of-range level is only logged; the value is still returned.
		if ((int)assistLevel < 0 || (int)assistLevel > 3) {
			Debug.LogError("Invalid level " + assistLevel + " from assist " + type);
		}
		return assistLevel;
	}
	
	public t_CharacterStatus GetAssistStatus ()
	{
		t_CharacterStatus assistStatus = UserManager.PlayerInfo.Characters.getAssistCharacterStatus (type);
		if ((int)assistStatus < 1 || (int)assistStatus > 4) {
			Debug.LogError("Invalid status " + assistStatus + " from assist " + type);
		}
		return assistStatus;
	}
	
	private void UnableAssist()
	{
		base.gameObject.SetActive(false);
	}
	
	private void UnlockAssist()
	{
		int price = prices[0];
		int upgradeLevel = 0;
		if (CandyManager.Instance.SpendCandyAmountCheck(price)){
			UserManager.PlayerInfo.Characters.setAssistCharacterStatus(type, t_CharacterStatus.TUTORIAL_ON);
			UnityAnalyticsCustomEvents.PurchaseAttempt(UnityEngine.Analytics.Experimental.StoreType.Soft, type + "_unlock", type + "_unlock");
			SetAssistLevel(upgradeLevel);
			UnityAnalyticsCustomEvents.UnlockAssist(type.ToString(), UserManager.PlayerInfo.CompletedStages);
		} else {
			UnityAnalyticsCustomEvents.SoftPurchaseFailed(type + "_unlock", "OUT_OF_CANDY");
			PopupCanvasManager.Instance.ShowBuyCandyPopup ();
		}
	}
	
	private void SetAssistLevel(int level)
	{
		// A level of -1 marks a locked assist: nothing is saved, the price shown is prices[0], and
		// all stars stay off.
		if (level != -1) {
			// Every saved level, including the one Start applies again, also sends an
			// assist_upgrade event.
			UserManager.PlayerInfo.Assists.set (type, ((t_AssistLevel)level));
			UnityAnalyticsCustomEvents.UpgradeAssist(type.ToString(), level, UserManager.PlayerInfo.CompletedStages);
		}
		if (level == 3) {
			base.gameObject.SetActive(false);
		} else {
			priceText.text = string.Empty + prices[level + 1];
		}
		stars.UpdateStars (level);
	}
	
	public void UpgradeAssist()
	{
		m_clickedOnMe = true;
		t_CharacterStatus assistStatus = GetAssistStatus ();
		string assistName = I2.Loc.ScriptLocalization.Get (string.Empty + type);
		string txt;
		if (assistStatus == t_CharacterStatus.LOCKED) {
			txt = I2.Loc.ScriptLocalization.Get ("UnlockCharacterText");
		} else {
			txt = I2.Loc.ScriptLocalization.Get ("ImproveCharacterText");
		}
		StringUitls.ReplacePlaceHolders(ref txt, assistName);
		ConfirmPanelText = txt;
	}
}
