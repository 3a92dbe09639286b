/*
 * Holds the player's saved state as three packed, sequentially laid out value types. t_Player is
 * the record, and it embeds t_Characters, which keeps an int status per character, and t_Assists,
 * which keeps a level per assist. Both embedded structs map a t_AssistType to one of their fields
 * through a switch, so callers can read or write by type instead of by field name. Their setters
 * write the field and then call UserManager.SaveGameInfo, and the character setter also reports
 * the new status to CollectibleManager first. Because these are structs, a setter called on a copy
 * changes only that copy.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct t_Characters
{
    public int Jimmy;
    public int Smudge;
    public int Maggy;
    public int Jeremiah;
    public int Fluffy;
    public int NickNope;
    public int Franklin;
    public int Angel;
    public int Sunny;
    public int Monica;

    /// <summary>
    /// Types without a case, and any out-of-range value, fall to the default and yield
    /// (t_CharacterStatus)0.
    /// </summary>
    public t_CharacterStatus getAssistCharacterStatus(t_AssistType type)
    {
        int result;
        switch (type)
        {
            case t_AssistType.Smudge:
                result = Smudge;
                break;
            case t_AssistType.Maggy:
                result = Maggy;
                break;
            case t_AssistType.Jeremiah:
                result = Jeremiah;
                break;
            case t_AssistType.Fluffy:
                result = Fluffy;
                break;
            case t_AssistType.NickNope:
                result = NickNope;
                break;
            case t_AssistType.Franklin:
                result = Franklin;
                break;
            case t_AssistType.Angel:
                result = Angel;
                break;
            default:
                result = 0;
                break;
        }
        return (t_CharacterStatus)result;
    }

    /// <summary>
    /// Only five types have a collectible counterpart. Franklin, Angel and every other value map to
    /// Collectible.TYPE.NONE.
    /// </summary>
    public Collectible.TYPE ToCollectibleType (t_AssistType type) {
      switch (type) {
        case t_AssistType.Smudge:
          return Collectible.TYPE.SMUDGE;
        case t_AssistType.Maggy:
          return Collectible.TYPE.MAGGY;
        case t_AssistType.Jeremiah:
          return Collectible.TYPE.JEREMIAH;
        case t_AssistType.Fluffy:
          return Collectible.TYPE.FLUFFY;
        case t_AssistType.NickNope:
          return Collectible.TYPE.NICKNOPE;
        default:
          return Collectible.TYPE.NONE;
      }
    }

    /// <summary>
    /// An unmatched type leaves every field unchanged, yet the collectible update and the save
    /// below still run. For example, passing Franklin writes the Franklin field but reports
    /// Collectible.TYPE.NONE to CollectibleManager.
    /// </summary>
    public void setAssistCharacterStatus(t_AssistType type, t_CharacterStatus valueRaw)
    {
        int value = (int)valueRaw;
        switch (type)
        {
            case t_AssistType.Smudge:
                Smudge = value;
                break;
            case t_AssistType.Maggy:
                Maggy = value;
                break;
            case t_AssistType.Jeremiah:
                Jeremiah = value;
                break;
            case t_AssistType.Fluffy:
                Fluffy = value;
                break;
            case t_AssistType.NickNope:
                NickNope = value;
                break;
            case t_AssistType.Franklin:
                Franklin = value;
                break;
            case t_AssistType.Angel:
                Angel = value;
                break;
        }

        CollectibleManager.Instance.SetTeamMemberAvailability(ToCollectibleType(type), valueRaw);
        UserManager.SaveGameInfo();
    }
}

//==============================//

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct t_Assists
{
    public t_AssistLevel Smudge;
    public t_AssistLevel Maggy;
    public t_AssistLevel Jeremiah;
    public t_AssistLevel Fluffy;
    public t_AssistLevel NickNope;
    public t_AssistLevel Franklin;
    public t_AssistLevel Angel;

    /// <summary>
    /// The save runs on every call, even when the type matches no field and nothing was written.
    /// </summary>
    public void set(t_AssistType type, t_AssistLevel value)
    {
        switch (type)
        {
            case t_AssistType.Smudge:
                Smudge = value;
                break;
            case t_AssistType.Maggy:
                Maggy = value;
                break;
            case t_AssistType.Jeremiah:
                Jeremiah = value;
                break;
            case t_AssistType.Fluffy:
                Fluffy = value;
                break;
            case t_AssistType.NickNope:
                NickNope = value;
                break;
            case t_AssistType.Franklin:
                Franklin = value;
                break;
            case t_AssistType.Angel:
                Angel = value;
                break;
        }
        UserManager.SaveGameInfo();
    }

    /// <summary>
    /// Any type without a case reads as LEVEL_0 instead of failing.
    /// </summary>
    public t_AssistLevel get(t_AssistType type)
    {
        switch (type)
        {
            case t_AssistType.Smudge:
                return Smudge;
            case t_AssistType.Maggy:
                return Maggy;
            case t_AssistType.Jeremiah:
                return Jeremiah;
            case t_AssistType.Fluffy:
                return Fluffy;
            case t_AssistType.NickNope:
                return NickNope;
            case t_AssistType.Franklin:
                return Franklin;
            case t_AssistType.Angel:
                return Angel;
            default:
                return t_AssistLevel.LEVEL_0;
        }
    }

    /// <summary>
    /// The int is cast without a range check, so a number outside the enum's named values returns
    /// LEVEL_0 through the default case.
    /// </summary>
    public t_AssistLevel get(int type)
    {
        return get((t_AssistType)type);
    }
}

/// <summary>
/// Pack = 1 removes the padding between fields in the marshalled layout.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[SmartPrefs.Serializable]
public struct t_Player {
    public int DataFormatVersion;
    public int DataSaves;

    // -- CLOUD SAVE -- //
    public int CloudSaveIndex;

    /// <summary>
    /// ByValTStr embeds a fixed 17-character buffer when marshalled. SizeConst counts the
    /// terminating null, so at most 16 characters survive.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)] 
    public string CloudSaveTime;
    

    public bool ConnectedToGS;
    public bool ConnectedToFB;
    public bool LoggedIntoFB;
    public bool GotFacebookBonus;
    public long FacebookID;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] 
    public string Gender; // Male, Female, Other
    /// <summary>
    /// The 10-character MM DD YYYY form plus the terminating null fills SizeConst 11 exactly, and
    /// longer text is cut when marshalled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] 
    public string Birthday; // MM DD YYYY


    public int JimmySpawnChance;
    public bool SawMotionComix;

    public bool CompletedLivesTimerTutorial;
    public bool CompletedCollectibleTutorial;
    public bool CompletedKickoffTutorial;
    public bool CompletedTutorial;
    public bool CompletedRequiredBrickTutorial;
    public bool CompletedExplosiveBrickTutorial;
    
    public t_Characters Characters;
    public t_Assists Assists;

    public string UnblockedStages;

    public int OverallStarsCollected;
    public int CompletedBonusStages;

    public bool EndGamePanelWasShown;


    // -- SCENES

    public int BonusStages;
    public int CompletedStages;
    public int Stages;

    // --

    public int TotalStars;
    public int Score;

    public int PlayTime;
    public int TeamSlots;
    public bool RemovedAds;
    int candy;
    /// <summary>
    /// This wraps the private candy field with no checks, so any int, negative ones included, is
    /// stored.
    /// </summary>
    public int Candy
    {
        get
        {
            return this.candy;
        }
        set
        {
            this.candy = value;
        }
    }
    public System.DateTime LastInviteFriendRewardConsumed;
    public int CandyRewardFromFriendInvite;

    public bool IsSFXOn;
    public bool IsMusicOn;
    public string Language;

    /// <summary>
    /// The array takes a fixed 100 bytes in the marshalled layout.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    public byte[] Addons;

    // --
    //dummy fields to make it easier to have upgrades in the future without incompatibility problem
    public bool extraField01;

    public int extrafield02;
}
