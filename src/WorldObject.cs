/*
 * A world asset listing its levels. LevelManager builds its level dictionary from these lists and
 * sets levelManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldObject : ScriptableObject
{
    public int id;

    public List< LevelObject > levels;

    public bool isMainWorld;
    
    public string worldName = "World";

    [HideInInspector]
    public LevelManager levelManager;

    public int LevelNumber()
    {
        return levels.Count;
    }
}
