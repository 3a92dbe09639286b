using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The assist store the pulley panel's assist store button opens (the way to unlock Smudge, so never
/// locked): the candy balance, the assist power (levels bought of all there are), and a card per
/// assist with its portrait, texts, three stars and the button that unlocks or upgrades it for
/// candy after the shared confirm panel's OK.
/// </summary>
public static partial class MapScene
{
    /// <summary>The cost to unlock an assist, then of each of its three levels.</summary>
    static readonly int[] AssistPrices = { 500, 200, 400, 800 };

    static partial void AddAssistStore()
    {
        Transform panel = Ui.Image(Popups, "AssistStorePanel", "assist_store_panel", 0, -40, 660, 1160).transform;
        Ui.Text(panel, "Title", "Assist Store", 0, 540);
        Ui.Text(panel, "Balance", "", -200, 490).gameObject.AddComponent<CandyAmountText>();
        t_AssistType[] characters = { t_AssistType.Smudge, t_AssistType.Maggy, t_AssistType.Jeremiah, t_AssistType.Fluffy, t_AssistType.NickNope };
        Ui.Text(panel, "Power", "", 150, 490).gameObject.AddComponent<PowerUpCounter>().Set("m_assists", characters);
        Ui.Text(panel, "PowerTotal", "", 250, 490).gameObject.AddComponent<PowerUpCounter>().Set("m_assists", characters).Set("m_useTotal", true);
        Ui.Button(panel, "Close", panel.gameObject, "SetActive", false, 0, -530);

        GameObject confirm = AssistConfirm();
        for (int type = (int)t_AssistType.Smudge; type <= (int)t_AssistType.Angel; type++)
            AssistCard(panel, (t_AssistType)type, 400 - (type - 1) * 135, confirm);
        panel.gameObject.SetActive(false);

        AssistStoreButton.onClick.AddPersistentListener(panel.gameObject, "SetActive", true);
    }

    /// <summary>The panel asking to confirm the purchase the button clicked last prepared: OK buys, Cancel drops it.</summary>
    static GameObject AssistConfirm()
    {
        Image panel = Ui.Image(Popups, "AssistConfirm", "assist_confirm_panel", 0, 0, 500, 300);
        panel.gameObject.AddComponent<AssistConfirmPanel>().Set("m_text", Ui.Text(panel.transform, "Explained", "", 0, 60));
        AssistButtonConfirm buttons = panel.gameObject.AddComponent<AssistButtonConfirm>();
        Button ok = Ui.Button(panel.transform, "OK", buttons, "Confirm", null, -100, -80);
        ok.onClick.AddPersistentListener(panel.gameObject, "SetActive", false);
        Button cancel = Ui.Button(panel.transform, "Cancel", buttons, "Cancel", null, 100, -80);
        cancel.onClick.AddPersistentListener(panel.gameObject, "SetActive", false);
        panel.gameObject.SetActive(false);
        return panel.gameObject;
    }

    /// <summary>
    /// An assist's card, named after it: the stars (each toggle lights its star) stay beside the
    /// button, which hides at the last level.
    /// </summary>
    static void AssistCard(Transform panel, t_AssistType type, float y, GameObject confirm)
    {
        Transform card = Ui.Image(panel, type.ToString(), "assist_card", 0, y, 620, 125).transform;
        Image portrait = Ui.Image(card, "Portrait", "assist_" + type.ToString().ToLowerInvariant(), -250, 0, 100, 100);
        Text title = Ui.Text(card, "Title", "", -80, 35);
        Text description = Ui.Text(card, "Description", "", -80, 0);
        Text note = Ui.Text(card, "Note", "", -80, -35);

        AssistStarsLightUp stars = Ui.Rect(card, "Stars", 120, 35, 150, 40).gameObject.AddComponent<AssistStarsLightUp>();
        for (int i = 1; i <= 3; i++)
        {
            Toggle star = Ui.Image(stars.transform, "Star_" + i, "assist_star_off", -50 + (i - 1) * 50, 0, 40, 40).gameObject.AddComponent<Toggle>();
            GameObject lit = Ui.Image(star.transform, "Lit", "assist_star_on", 0, 0, 40, 40).gameObject;
            lit.SetActive(false);
            star.onValueChanged.AddPersistentListener(lit, "SetActive");
        }

        Button buy = Ui.Button(card, "Buy", null, null, null, 220, -20);
        AssistButton assist = buy.gameObject.AddComponent<AssistButton>();
        assist.prices = AssistPrices;
        assist.type = type;
        assist.priceText = Ui.Text(buy.transform, "Price", "", 0, -20);
        assist.Set("stars", stars);
        buy.onClick.AddPersistentListener(assist, "UpgradeAssist");
        buy.onClick.AddPersistentListener(confirm, "SetActive", true);

        card.gameObject.AddComponent<AssistManager>().Set("assistImage", portrait).Set("assistTitle", title)
            .Set("assistDescription", description).Set("repeatingDescriptionText", note)
            .Set("buttonText", Ui.Text(buy.transform, "Label", "", 0, 15)).Set("assistButton", assist);
    }
}
