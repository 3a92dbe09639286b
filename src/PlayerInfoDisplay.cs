/*
 * Shows one chosen field of UserManager.PlayerInfo as a labelled line on a Text component on the
 * same object. The field is picked in the Inspector through SelectedField and read again every
 * frame, so the text follows changes to the player data and to the selection. The Text component
 * is looked up once in Start. Each field maps to a fixed label, and a selection with no case shows
 * a fallback message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoDisplay : MonoBehaviour
{
    /// <summary>
    /// The Inspector stores the chosen member by its integer value, so inserting a member shifts
    /// saved selections; the switch below does not depend on this order.
    /// </summary>
    public enum PlayerInfoField
    {
        CLOUD_SAVE_VERSION,
        LOCAL_DATA_SAVES,
        CLOUD_SAVE_INDEX,
        CLOUD_SAVE_TIME,
        CONNECTED_TO_GS,
        CONNECTED_TO_FB,
        LOGGED_INTO_FB,
        GOT_FACEBOOK_BONUS,
        FACEBOOK_ID,
        GENDER,
        BIRTHDAY,
        CHARACTER_JIMMY,
        CHARACTER_MONICA,
        CHARACTER_SMUDGE,
        CHARACTER_MAGGY,
        CHARACTER_FRANKLIN,
        CHARACTER_ANGEL,
        CHARACTER_SUNNY,
        CHARACTER_NICK_NOPE,
        CHARACTER_JEREMIAH,
        CHARACTER_FLUFFY,
        SCORE,
        PLAY_TIME,
        REMOVE_ADS,
        CASH,
        DIAMONDS
    }

    /// <summary>
    /// Can be changed at runtime; the next Update shows the newly chosen field.
    /// </summary>
    [SerializeField]
    public PlayerInfoField SelectedField;

    private Text myText;

    // Use this for initialization
    private void Start()
    {
        // Cached once, so Update needs a Text component on this object from the first frame on.
        myText = GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        // A new string is built every frame; values are appended through ToString, so a bool shows
        // as, for example, "Connected to GS: True".
        switch (SelectedField)
        {
            case PlayerInfoField.LOCAL_DATA_SAVES:
                myText.text = "Local Data Saves: " + UserManager.PlayerInfo.DataSaves;
                break;
            case PlayerInfoField.CLOUD_SAVE_VERSION:
                myText.text = "Cloud Save Version: " + UserManager.PlayerInfo.DataFormatVersion;
                break;
            case PlayerInfoField.CLOUD_SAVE_INDEX:
                myText.text = "Cloud Save Index: " + UserManager.PlayerInfo.CloudSaveIndex;
                break;
            case PlayerInfoField.CLOUD_SAVE_TIME:
                myText.text = "Cloud Save Time: " + UserManager.PlayerInfo.CloudSaveTime;
                break;
            case PlayerInfoField.CONNECTED_TO_GS:
                myText.text = "Connected to GS: " + UserManager.PlayerInfo.ConnectedToGS;
                break;
            case PlayerInfoField.CONNECTED_TO_FB:
                myText.text = "Connected to FB: " + UserManager.PlayerInfo.ConnectedToFB;
                break;
            case PlayerInfoField.LOGGED_INTO_FB:
                myText.text = "Logged Into FB: " + UserManager.PlayerInfo.LoggedIntoFB;
                break;
            case PlayerInfoField.GOT_FACEBOOK_BONUS:
                myText.text = "Got Facebook Bonus: " + UserManager.PlayerInfo.GotFacebookBonus;
                break;
            case PlayerInfoField.FACEBOOK_ID:
                myText.text = "Facebook ID: " + UserManager.PlayerInfo.FacebookID;
                break;
            case PlayerInfoField.GENDER:
                myText.text = "Gender: " + UserManager.PlayerInfo.Gender;
                break;
            case PlayerInfoField.BIRTHDAY:
                myText.text = "Birthday: " + UserManager.PlayerInfo.Birthday;
                break;
            case PlayerInfoField.CHARACTER_JIMMY:
                myText.text = "Unlocked Jimmy: " + UserManager.PlayerInfo.Characters.Jimmy;
                break;
            case PlayerInfoField.CHARACTER_MONICA:
                myText.text = "Unlocked Monica: " + UserManager.PlayerInfo.Characters.Monica;
                break;
            case PlayerInfoField.CHARACTER_SMUDGE:
                myText.text = "Unlocked Smudge: " + UserManager.PlayerInfo.Characters.Smudge;
                break;
            case PlayerInfoField.CHARACTER_MAGGY:
                myText.text = "Unlocked Maggy: " + UserManager.PlayerInfo.Characters.Maggy;
                break;
            case PlayerInfoField.CHARACTER_SUNNY:
                myText.text = "Unlocked Sunny: " + UserManager.PlayerInfo.Characters.Sunny;
                break;
            case PlayerInfoField.CHARACTER_FRANKLIN:
                myText.text = "Unlocked Franklin: " + UserManager.PlayerInfo.Characters.Franklin;
                break;
            case PlayerInfoField.CHARACTER_ANGEL:
                myText.text = "Unlocked Angel: " + UserManager.PlayerInfo.Characters.Angel;
                break;
            case PlayerInfoField.CHARACTER_NICK_NOPE:
                myText.text = "Unlocked NickNope: " + UserManager.PlayerInfo.Characters.NickNope;
                break;
            case PlayerInfoField.CHARACTER_JEREMIAH:
                myText.text = "Unlocked Jeremiah: " + UserManager.PlayerInfo.Characters.Jeremiah;
                break;
            case PlayerInfoField.CHARACTER_FLUFFY:
                myText.text = "Unlocked Fluffy: " + UserManager.PlayerInfo.Characters.Fluffy;
                break;
            case PlayerInfoField.SCORE:
                myText.text = "Score: " + UserManager.PlayerInfo.Score;
                break;
            case PlayerInfoField.PLAY_TIME:
                myText.text = "PlayTime: " + UserManager.PlayerInfo.PlayTime;
                break;
            case PlayerInfoField.REMOVE_ADS:
                myText.text = "RemovedAds: " + UserManager.PlayerInfo.RemovedAds;
                break;
            case PlayerInfoField.CASH:
                // The CASH field is labelled "Cash" but shows the player's Candy value.
                myText.text = "Cash: " + UserManager.PlayerInfo.Candy;
                break;
            // DIAMONDS has no case and lands here, as does any integer cast to the enum that names
            // no member.
            default:
                myText.text = "Unknown Field";
                break;
        }
    }
}
