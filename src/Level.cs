/*
 * Maps a level number to its layer index array and starting lives through two static tables read
 * by the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level {

    /// <summary>
    /// Thirteen entries against twelve in levelList, so only numbers 0 to 11 are valid for the
    /// constructor.
    /// </summary>
    public static int[] livesPerLevel = { 5, 5, 5, 5, 4, 4, 4, 3, 3, 3, 2, 5, 1};

    const int FreeMode = 12;
    const int InfiniteMode = 11;

    static int[] level0000 = { };
    static int[] level0001 = { 10 };
    static int[] level0002 = { 11, 12, 13 };
    static int[] level0003 = { 14, 15, 16, 17 };
    static int[] level0004 = { 18, 19, 20 };
    static int[] level0005 = { 21, 22, 23 };
    static int[] level0006 = { 24, 25 };
    static int[] level0007 = { 2, 4 };
    static int[] level0008 = { 5, 7 };
    static int[] level0009 = { 6, 9 };
    static int[] levelInfiniteMode = { };
    static int[] levelFreeMode = { };

    public static List<int[]> levelList = new List<int[]>()
    {
        level0000,
        level0001,
        level0002,
        level0003,
        level0004,
        level0005,
        level0006,
        level0007,
        level0008,
        level0009,
        levelInfiniteMode,
        levelFreeMode,
    };

    [SerializeField]
    public int[] levelLayers;

    [SerializeField]
    public int levelLivesNumber;

	public Level(int levelNumber)
    {
        // Arrays are reference types, so levelLayers shares the static array; changing its
        // elements changes the table for every later Level.
        levelLayers = levelList[levelNumber];
        levelLivesNumber = livesPerLevel[levelNumber];
	}
}
