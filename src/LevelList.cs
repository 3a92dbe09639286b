/*
 * Keeps a map from level id to the MapLevel objects under this transform, for position lookups and
 * editor lines. Start copies the saved level data from LevelManager.Instance onto each map level
 * and updates path drawing, so LevelManager must have loaded its levels first. Update rebuilds the
 * map whenever the child count changes, including in the editor because of ExecuteInEditMode. The
 * true flag on Obsolete makes any use of the type in code a compile error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Obsolete("Deprecated Class, previously used on level menu", true)]
[ExecuteInEditMode]
public class LevelList : MonoBehaviour
{
	private Dictionary<int, MapLevel> LevelPositionInMap;
	private MapLevel[] levels;

	private void Start()
	{
        // Passing true includes inactive children, so hidden map levels still get their saved
        // data.
        this.levels = base.GetComponentsInChildren<MapLevel>(true);

		if (this.LevelPositionInMap == null)
		{
            this.LevelPositionInMap = new Dictionary<int, MapLevel>();
		}
        this.LevelPositionInMap.Clear();

        foreach (MapLevel curMapLevel in this.levels)
		{
			if (!(curMapLevel != null) || !(curMapLevel.Level != null))
			{
				continue;
			}

            // The lookup returns null for an id missing from LevelManager's dictionary.
            curMapLevel.Level.levelInfo = LevelManager.Instance.GetLevel(curMapLevel.Level.id).levelInfo;
            
            // When two children share a level id, the first one found keeps the slot.
            if (!this.LevelPositionInMap.ContainsKey(curMapLevel.Level.id))
			{
                this.LevelPositionInMap.Add(curMapLevel.Level.id, curMapLevel);
			}

            // UNLOCKING becomes UNLOCKED here, so a level seen once on the map is no longer treated as
            // newly opened on the next visit.
            if (curMapLevel.Level.levelInfo.Status == (int)t_LevelStatus.UNLOCKING)
            {
                curMapLevel.Level.levelInfo.Status = (int)t_LevelStatus.UNLOCKED;
            }
            else if (curMapLevel.Level.levelInfo.Status == (int)t_LevelStatus.COMPLETED)
            {
                // Only the first entry of nextLevels is checked, because of the break below. If
                // that level is UNLOCKING, DrawPath is called; otherwise DrawedPath is.
                foreach (LevelObject curLevel in curMapLevel.Level.nextLevels)
                {
                    if (curLevel.levelInfo.Status == (int)t_LevelStatus.UNLOCKING)
                    {
                        curMapLevel.DrawPath();
                    }
                    else
                    {
                        curMapLevel.DrawedPath();
                    }
                    break;
                }
            }
		}
	}

	private void Update()
	{
        // A rebuild happens only when the number of direct children differs from the number of
        // MapLevel components found last time.
        if (this.levels != null && base.transform.childCount == this.levels.Length)
		{
			return;
		}
		if (this.LevelPositionInMap == null)
		{
            this.LevelPositionInMap = new Dictionary<int, MapLevel>();
		}
        this.LevelPositionInMap.Clear();

        // Unlike Start, this scan leaves out inactive children, and an id of 0 is treated as
        // unset; children without a level asset are skipped as in Start.
        this.levels = base.GetComponentsInChildren<MapLevel>();
        for (int i = 0; i < this.levels.Length; i++)
		{
            MapLevel curMapLevel = this.levels[i];
			if (curMapLevel != null && curMapLevel.Level != null && curMapLevel.Level.id != 0)
			{
				if (!this.LevelPositionInMap.ContainsKey(curMapLevel.Level.id))
				{
                    this.LevelPositionInMap.Add(curMapLevel.Level.id, curMapLevel);
				}
			}
		}
	}

	/// <summary>
	/// Returns Vector3.zero for an id that is not in the map.
	/// </summary>
	public Vector3 GetPosition(int levelID)
	{
		if (this.LevelPositionInMap.ContainsKey(levelID))
		{
			return this.LevelPositionInMap[levelID].transform.position;
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Draws a magenta line from each mapped level to each of its next levels that is also mapped.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (this.LevelPositionInMap == null)
		{
			return;
		}
        Gizmos.color = Color.magenta;
        foreach (KeyValuePair<int, MapLevel> kvp in this.LevelPositionInMap)
		{
            MapLevel curMapLevel = kvp.Value;
			if (curMapLevel == null || curMapLevel.Level.nextLevels == null)
			{
				continue;
			}
            for (int j = 0; j < curMapLevel.Level.nextLevels.Count; j++)
			{
                LevelObject curLevel = curMapLevel.Level.nextLevels[j];
				if (curLevel == null)
				{
					continue;
				}
				if (this.LevelPositionInMap.ContainsKey(curLevel.id))
				{
                    Gizmos.DrawLine(curMapLevel.transform.position, this.LevelPositionInMap[curLevel.id].transform.position);
				}
			}
		}
	}
}
