/*
 * Opens the Facebook friend-selector request when the button is pressed and reports how many
 * friends were invited. The press runs CallAppRequestAsFriendSelector inside a try block, which
 * builds the recipient limit and exclusion list from inspector strings and hands Callback to
 * FB.AppRequest. Callback logs errors, or, unless the dialog reports cancelled, raises the static
 * OnInvitedFriends with the recipient count.
 */
using Facebook.Unity;
using I2.Loc;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FacebookInviteButton : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Button m_button;

	[SerializeField]
	private string FriendSelectorTitle ="FacebookFriendSelectorTitle";

    public static UnityAction<int> OnInvitedFriends;

    public string FriendSelectorMax = "5";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMessage = "Venha bater bola comigo no campinho do Limoeiro!";
    public string FriendSelectorData = "None";

	void Awake()
	{
		m_button.onClick.AddListener(InviteFacebookFriends);
	}

    void Callback(IAppRequestResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            PopupCanvasManager.Instance.ShowCGenericError("FacebookError");
            Debug.LogError(result.Error);
        }
        else if (result.ResultDictionary != null)
        {
            var resultDictionary = result.ResultDictionary;
            if (!resultDictionary.ContainsKey("cancelled") || !bool.Parse(resultDictionary["cancelled"].ToString()))
            {
				OnInvitedFriends.Invoke(result.To == null ? 0 : result.To.Count());
            }
        }
    }

    private void CallAppRequestAsFriendSelector()
    {
        // An empty or unparsable FriendSelectorMax leaves the limit null after logging; for
        // example, "5" gives 5 and "abc" gives null.
        int? maxRecipients = null;
        if (FriendSelectorMax != string.Empty)
        {
            try
            {
                maxRecipients = int.Parse(FriendSelectorMax);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        // Ids are split on commas with no trimming, so "1,2" gives two ids, while an empty string
        // passes null rather than one empty id.
        string[] excludeIds = FriendSelectorExcludeIds == string.Empty ? null : FriendSelectorExcludeIds.Split(',');

        FB.AppRequest(
            FriendSelectorMessage,
            null,
            null,
            excludeIds,
            maxRecipients,
            FriendSelectorData,
            ScriptLocalization.Get(FriendSelectorTitle),
            Callback
        );
    }

    private void InviteFacebookFriends()
    {
        try
        {
			CallAppRequestAsFriendSelector();
		}
		catch(System.Exception e)
		{
			Debug.LogError(e.Message);
		}
    }
}
