/*
 * Keeps one button toggling between Facebook log-in and log-out. On enable, and after every login
 * or logout event, it clears the button's listeners, shows the matching label and wires the
 * matching FacebookManager call. Subscribing in Awake and unsubscribing in OnDestroy stops the
 * static events from reaching a destroyed button.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;



public class FacebookLoginButton : MonoBehaviour
{
    [SerializeField]
    private Text m_logIn;
    [SerializeField]
    private Text m_logOut;
    [SerializeField]
    private Button m_button;

	void Awake()
	{
		FacebookManager.OnLogin += OnLogin;
		FacebookManager.OnLogout += OnLogout;
	}

	void OnEnable()
	{
		ChangeButtonFunctionality();
	}

    void OnDestroy()
    {
        FacebookManager.OnLogin -= OnLogin;
        FacebookManager.OnLogout -= OnLogout;
    }

    private void ChangeButtonFunctionality()
    {
        // Clearing first keeps a press from firing both the old and the new action after a state
        // change.
        m_button.onClick.RemoveAllListeners();


        if (FB.IsLoggedIn)
        {
            if (m_logIn != null && m_logOut != null)
            {
                m_logOut.gameObject.SetActive(true);
                m_logIn.gameObject.SetActive(false);
            }
            m_button.onClick.AddListener(() => FacebookManager.Instance.Logout());
        }
        else
        {
            if (m_logIn != null && m_logOut != null)
            {
                m_logOut.gameObject.SetActive(false);
                m_logIn.gameObject.SetActive(true);
            }
            m_button.onClick.AddListener(() => FacebookManager.Instance.LogIn());
        }
    }

    private void OnLogin()
    {
        ChangeButtonFunctionality();
    }

    private void OnLogout()
    {
        ChangeButtonFunctionality();
    }
}
