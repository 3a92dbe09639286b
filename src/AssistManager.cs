/*
 * Fills an assist's info panel (image tint, title, two descriptions and button caption) from the
 * status and level read through its linked AssistButton. Reload runs on each enable, and
 * AssistButton calls it again after a confirm. Unavailable assists are blacked out with the button
 * hidden, locked ones are blacked out with a hint, and unlocked ones show the next upgrade's text
 * or a maximum-level message.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssistManager : MonoBehaviour
{
	[SerializeField]
	private Image assistImage;
	[SerializeField]
	private Text assistTitle;
	[SerializeField]
	private Text assistDescription;
	[SerializeField]
	private Text repeatingDescriptionText;
	[SerializeField]
	private Text buttonText;
	[SerializeField]
	private AssistButton assistButton;
	
	private t_AssistType assistType;
	private t_AssistLevel assistLevel;
	private t_CharacterStatus assistStatus;
	
	void OnEnable()
	{
		Reload ();
	}
	
	public void Reload ()
	{
		// Reset first so that unavailable or locked assists never keep a level from an earlier
		// reload.
		assistLevel = t_AssistLevel.LEVEL_0;
		assistStatus = assistButton.GetAssistStatus();
		assistType = assistButton.type;
		
		if (assistStatus == t_CharacterStatus.UNAVAILABLE) {
			UnavailableCharacter ();
		} else if (assistStatus == t_CharacterStatus.LOCKED) {
			LockedCharacter ();
		} else {
			assistLevel = assistButton.GetAssistLevel ();
			UnlockedCharacter ();
		}
	}
	
	private void UnavailableCharacter ()
	{
		assistImage.color = Color.black;
		assistTitle.text = "?????";
		assistDescription.gameObject.SetActive(false);
		repeatingDescriptionText.text = I2.Loc.ScriptLocalization.Get ("ComingSoon");
		buttonText.text = I2.Loc.ScriptLocalization.Get ("Wait");
		assistButton.gameObject.SetActive(false);
	}
	
	private void LockedCharacter ()
	{
		assistImage.color = Color.black;
		assistTitle.text = "?????";
		assistDescription.text = I2.Loc.ScriptLocalization.Get ("Who" + assistType);
		repeatingDescriptionText.text = I2.Loc.ScriptLocalization.Get ("WhoAmI");
		buttonText.text = I2.Loc.ScriptLocalization.Get ("Unlock");
	}
	
	private void UnlockedCharacter ()
	{
		assistImage.color = Color.white;
		assistTitle.text = I2.Loc.ScriptLocalization.Get (string.Empty + assistType);
		if(assistLevel != t_AssistLevel.LEVEL_3){
			// The inner parentheses make the addition numeric, so LEVEL_1 appends 2 to "Up" plus
			// the type name, not 11.
			assistDescription.text = I2.Loc.ScriptLocalization.Get ("Up" + assistType + ((int)assistLevel + 1));
			repeatingDescriptionText.text = I2.Loc.ScriptLocalization.Get ("NextUpgrade");
		} else {
			assistDescription.text = I2.Loc.ScriptLocalization.Get ("YouReachedTheMaximumLevel");
			repeatingDescriptionText.text = I2.Loc.ScriptLocalization.Get ("Congratulations");
		}
		buttonText.text = I2.Loc.ScriptLocalization.Get ("Upgrade");
	}
}
