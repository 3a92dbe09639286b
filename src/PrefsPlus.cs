/*
 * Defines save-data shapes: per-level progress records grouped into worlds, plus enums for pref
 * key types and for level and character status.
 */
using System;
using System.Runtime.InteropServices;
using BitStrap;
using GameSpace;
using UnityEngine;
using UnityEngine.Assertions;

#region SERIALIZED_STRUCTURES

public enum PrefsKeyType
{
	STRING,
	INT,
	FLOAT
}
/// <summary>
/// Both status enums start at 1, so a zeroed int matches none of their members.
/// </summary>
public enum t_LevelStatus
{
	LOCKED = 1,
	UNLOCKING = 2,
	UNLOCKED = 3,
	COMPLETED = 4
}
public enum t_CharacterStatus
{
	UNAVAILABLE = 1,
	LOCKED = 2,
	TUTORIAL_ON = 3,
	UNLOCKED = 4
}
/// <summary>
/// Sequential layout with Pack = 1 keeps the fields in declared order with no padding between them.
/// </summary>
[System.Serializable, StructLayout(LayoutKind.Sequential, Pack = 1), SmartPrefs.Serializable]
public struct t_Level
{
	public bool GotStar01;
	public bool GotStar02;
	public bool GotStar03;
	public bool GotCollectible;
	public int ID;
	public int Score;
	public int RawScore;
	public int Time;
	public int CollectibleID;
	public int Status;
	public int TotalStarsCollected;
	public int TotalCandyAdded;
	public int NumberOfTimesPlayed;
}
[System.Serializable, StructLayout(LayoutKind.Sequential, Pack = 1), SmartPrefs.Serializable]
public struct t_World {
	/// <summary>
	/// When marshalled, Levels is laid out inline as exactly 100 t_Level entries.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)] public t_Level[] Levels;
}
#endregion
