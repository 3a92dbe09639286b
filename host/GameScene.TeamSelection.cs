using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The team picker's content: a slot per team member a level takes (the free ones open, each other
/// one behind a padlock that buys it for 800 candy once confirmed), a button per character with its
/// cost (a locked one tells where to unlock it), the candy left once the team is paid, and Accept.
/// Its Animator runs in real time (the picker pauses the game): "Show" slides it in, and the end of
/// the hide clip sends OnHideCompleted, which pays and starts the level.
/// </summary>
public static partial class GameScene
{
    /// <summary>The characters a team can take, each dropped by the bricks as a collectible.</summary>
    static readonly t_AssistType[] TeamMembers = { t_AssistType.Smudge, t_AssistType.Maggy, t_AssistType.Jeremiah, t_AssistType.Fluffy, t_AssistType.NickNope };

    static partial void AddTeamSelection()
    {
        Transform picker = TeamSelection.transform;
        Animator animator = (Animator)TeamSelection.Get("m_animator");
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.AddRule("Show", true, "show", 0.5f, null);
        animator.AddRule("Show", false, "hide", 0.5f, "OnHideCompleted");

        Ui.Text(picker, "Title", "Choose your team", 0, 400);
        Transform slots = (Transform)TeamSelection.Get("m_slotsParent");
        for (int i = 0; i < LevelManager.maxTeamMembers; i++) TeamSlot(slots, "Slot_" + (i + 1), -225 + i * 150);

        Transform buttons = (Transform)TeamSelection.Get("m_buttonsParent");
        List<TeamSelectionMenuUI.TeamMemberImage> faces = (List<TeamSelectionMenuUI.TeamMemberImage>)TeamSelection.Get("m_possibleTeamMembers");
        for (int i = 0; i < TeamMembers.Length; i++)
        {
            Image face = TeamButton(buttons, TeamMembers[i], -240 + i * 120);
            faces.Add(new TeamSelectionMenuUI.TeamMemberImage { m_member = face.sprite, m_type = TeamMembers[i] });
        }

        Ui.Text(picker, "CandyLeft", "Candy left", 0, -300);
        Ui.Button(picker, "Accept", TeamSelection, "AcceptTeam", null, 0, -480);

        Transform confirm = ((Image)TeamSelection.Get("m_confirmBuyingSlot")).transform;
        Ui.Text(confirm, "Explained", "Buy one more team slot for 800 candy?", 0, 60);
        Ui.Button(confirm, "Confirm", TeamSelection, "ConfirmBuyingSlot", null, -100, -80);
        Ui.Button(confirm, "Cancel", TeamSelection, "CancelBuyingSlot", null, 100, -80);
    }

    /// <summary>A slot, empty (its member image off until a member takes it), with the padlock that buys it.</summary>
    static void TeamSlot(Transform slots, string name, float x)
    {
        Image slot = Ui.Image(slots, name, "team_slot", x, 0, 140, 140);
        TeamSlotUI ui = slot.gameObject.AddComponent<TeamSlotUI>();
        Image member = Ui.Image(slot.transform, "Member", "team_slot_member", 0, 0, 120, 120);
        member.enabled = false;
        Button padlock = Ui.Button(slot.transform, "Padlock", ui, "UnlockSlot", null, 0, 0);
        ui.Set("m_padlock", padlock.GetComponent<Image>()).Set("m_teamMember", member)
            .Set("m_priceText", Ui.Text(padlock.transform, "Price", "", 0, -50)).Set("m_price", 800);
    }

    /// <summary>A character's button: the face that is clicked, the check shown while on the team, the padlock and the cost.</summary>
    static Image TeamButton(Transform buttons, t_AssistType type, float x)
    {
        RectTransform button = Ui.Rect(buttons, type.ToString(), x, 0, 110, 220);
        Image face = Ui.Image(button, "Member", "team_" + type.ToString().ToLowerInvariant(), 0, 30, 100, 100);
        face.gameObject.AddComponent<Button>();
        Image check = Ui.Image(button, "Check", "team_check", 35, 65, 40, 40);
        check.gameObject.SetActive(false);
        Image padlock = Ui.Image(button, "Padlock", "team_padlock", 0, 30, 60, 60);
        GameObject price = Ui.Image(button, "Price", "icon_candy", -20, -60, 40, 40).gameObject;
        button.gameObject.AddComponent<TeamButtonUI>().Set("m_padlock", padlock).Set("m_check", check).Set("m_price", price)
            .Set("m_lockedColor", Color.grey).Set("m_memberImage", face).Set("m_memberType", type)
            .Set("m_cost", Ui.Text(price.transform, "Cost", "", 50, 0));
        return face;
    }
}
