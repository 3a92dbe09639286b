using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's Facebook panel, opened from the side menu: the login button (one button that logs in
/// or out, with a label for each) and the invite button.
/// </summary>
public static partial class MapScene
{
    static partial void AddSocial()
    {
        GameObject panel = Ui.Image(Popups, "Facebook", "facebook_panel", 0, 0, 600, 600).gameObject;
        panel.AddComponent<FacebookPopup>();
        Transform t = panel.transform;

        Button login = Ui.Button(t, "FacebookLogin", null, null, null, 0, 120);
        login.gameObject.AddComponent<ButtonDefaultSound>();
        login.gameObject.AddComponent<FacebookLoginButton>().Set("m_button", login)
            .Set("m_logIn", Ui.Text(login.transform, "LogIn", "Log in with Facebook"))
            .Set("m_logOut", Ui.Text(login.transform, "LogOut", "Log out"));

        Button invite = Ui.Button(t, "Invite", null, null, null, 0, -20);
        invite.gameObject.AddComponent<ButtonDefaultSound>();
        invite.gameObject.AddComponent<FacebookInviteButton>().Set("m_button", invite);

        Ui.Button(t, "Close", panel, "SetActive", false, 0, -200).gameObject.AddComponent<ButtonDefaultSound>();
        panel.SetActive(false);

        Ui.Button(Menu.transform, "Facebook", panel, "SetActive", true, 0, 160).gameObject.AddComponent<ButtonDefaultSound>();
    }
}
