/*
 * Starts level 2 with the team picker and checks picking members, buying slots, and what happens
 * with too little candy. StartLevelTwo gives the requested candy plus the 1000 that the
 * assist-store unlocks spend, so each test begins with the candy it names. The picker's Cost text
 * shows the candy left after the members reserved. The saved candy changes only on Accept or on a
 * confirmed slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TeamTest : GameTest
{
    /// <summary>
    /// Level 2 (its bricks drop characters, so the picker shows) with its brick tutorials seen, after Smudge and
    /// Maggy were unlocked in the assist store, with the candy given left.
    /// </summary>
    static void StartLevelTwo(int candy)
    {
        LaunchOnTheMap(() =>
        {
            PlayerPrefs.SetInt("player_info_CompletedRequiredBrickTutorial", 1);
            PlayerPrefs.SetInt("player_info_CompletedExplosiveBrickTutorial", 1);
            SaveLevels(4, 2);
        });
        UnlockInTheAssistStore(candy + 1000, "Smudge", "Maggy");
        Play(2);
    }

    [Fact]
    public void AMemberPickedIsPaidOnAcceptAndTheLevelStartsWithIt()
    {
        StartLevelTwo(1000);
        Assert.True(TimeManager.Instance.IsPaused);
        string screen = Do("screen");
        Assert.Contains("TeamSelection/Buttons/Maggy/Price/Cost: \"50\"", screen);
        Assert.Contains("TeamSelection/Buttons/Jeremiah/Padlock: [team_padlock]", screen);
        Assert.Contains("TeamSelection/Cost: \"1000\"", screen);

        // One slot is free, so Smudge finds no room after Maggy.
        Do("click TeamSelection/Buttons/Maggy/Member");
        Do("click TeamSelection/Buttons/Smudge/Member");
        screen = Do("screen");
        Assert.Contains("TeamSelection/Slots/Slot_1/Member: [team_maggy]", screen);
        Assert.Contains("TeamSelection/Buttons/Maggy/Check:", screen);
        Assert.DoesNotContain("TeamSelection/Buttons/Smudge/Check", screen);
        // Picking Maggy reserves 50, so the Cost text drops from 1000 to 950, yet the saved candy
        // stays at 1000 until Accept.
        Assert.Contains("TeamSelection/Cost: \"950\"", screen);
        Assert.Equal(1000, PlayerPrefs.GetInt("player_info_Candy"));

        Do("click TeamSelection/Accept");
        Do("wait 1");
        Assert.Null(Commands.Find("TeamSelection"));
        Assert.False(TimeManager.Instance.IsPaused);
        Assert.Equal(950, PlayerPrefs.GetInt("player_info_Candy"));
        Assert.Contains("HUD/Lives: \"3\"", Do("screen"));

        // What a brick's team reward drops is the member picked (or nothing).
        HashSet<string> drops = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            // Draws that give nothing are skipped, and the set of names must then hold Maggy's
            // collectible alone.
            GameObject drop = CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.RANDOM_TEAM);
            if (drop != null) drops.Add(drop.name);
        }
        Assert.Equal(new[] { "Collectible_maggy(Clone)" }, drops);
    }

    [Fact]
    public void ASlotIsBoughtFor800OnConfirmAndTooLittleCandyForAMemberOrASlotOpensTheBuyCandyPopup()
    {
        // With 850 candy, Maggy reserves 50 and a confirmed slot costs 800. That leaves 50 saved
        // after the purchase, and the Cost text reads 50 - 50 = 0.
        StartLevelTwo(850);
        Do("click TeamSelection/Buttons/Maggy/Member");
        Do("click TeamSelection/Slots/Slot_2/Padlock");
        Assert.Contains("TeamSelection/ConfirmSlot/Explained:", Do("screen"));
        // Cancelling closes the confirmation without spending anything.
        Do("click TeamSelection/ConfirmSlot/Cancel");
        Assert.DoesNotContain("TeamSelection/ConfirmSlot", Do("screen"));
        Assert.Equal(850, PlayerPrefs.GetInt("player_info_Candy"));

        Do("click TeamSelection/Slots/Slot_2/Padlock");
        Do("click TeamSelection/ConfirmSlot/Confirm");
        string screen = Do("screen");
        Assert.DoesNotContain("TeamSelection/Slots/Slot_2/Padlock", screen);
        Assert.Contains("TeamSelection/Cost: \"0\"", screen);
        Assert.Equal(50, PlayerPrefs.GetInt("player_info_Candy"));
        // Two slots are now saved: the bought one added to the free one.
        Assert.Equal(2, PlayerPrefs.GetInt("player_info_TeamSlots"));

        // The 50 left are reserved for Maggy: Smudge's 50 more are too many.
        Do("click TeamSelection/Buttons/Smudge/Member");
        // Smudge would need 50 more than the 0 left, so the BuyCandy popup opens and he takes no
        // slot.
        Do("wait 1");
        screen = Do("screen");
        Assert.Contains("PopupCanvas/BuyCandy:", screen);
        Assert.DoesNotContain("TeamSelection/Slots/Slot_2/Member", screen);
        Do("click PopupCanvas/BuyCandy/NoThanks");
        Do("wait 1");

        // With only 50 candy saved, a third slot's 800 is out of reach, so BuyCandy opens instead
        // of the confirmation.
        Do("click TeamSelection/Slots/Slot_3/Padlock");
        Do("wait 1");
        screen = Do("screen");
        Assert.Contains("PopupCanvas/BuyCandy:", screen);
        Assert.DoesNotContain("TeamSelection/ConfirmSlot", screen);
    }
}
