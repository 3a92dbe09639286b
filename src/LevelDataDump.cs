/*
 * Writes one line per level in the world data into a UI Text at start, and on request saves that
 * text to a file under LevelData named after the OS user and the current time. Levels with ID 0
 * are skipped, but they still count toward the three-digit index.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class LevelDataDump : MonoBehaviour
{
	public Text target;

	// Use this for initialization
	void Start () {
		if (target)
		{
			DumpOnScreen ();
		}
	}

	public void DumpOnFile()
	{
		if (target)
		{
			// Write the string to a file.
			System.IO.File.WriteAllText(@"LevelData/" + System.Environment.UserName + "_" + string.Format ("{0:dd.MM.yy-HH.mm.ss}", System.DateTime.Now) + ".txt", target.text);
		}	
	}

	private void DumpOnScreen()
	{
		target.text = string.Empty;
		int i = 0 ;
		
		foreach( t_Level level in UserManager.WorldInfo.Levels)
		{
			// The index rises before the ID check, so skipped entries leave gaps: if the second
			// entry has ID 0, the lines read (001) and then (003).
			i++;
			if (level.ID == 0)
			{
				continue;
			}
			target.text += "(" + i.ToString("D3") + "): ";
			target.text += "ID(" + level.ID + ") ";
			target.text += "gSt(";
			target.text += level.GotStar01 ? "*" : "-";
			target.text += level.GotStar02 ? "*" : "-";
			target.text += level.GotStar03 ? "*" : "-";
			target.text += ") ";
			
			target.text += "gC(" + (level.GotCollectible ? "Y" : "N") + ") ";
			
			target.text += "Sc(" + level.Score.ToString("D5") + ") ";
			target.text += "T(" + level.Time.ToString("D3") + ") ";
			
			target.text += "CID(" + level.CollectibleID + ") ";
			target.text += "Stat(" + (t_LevelStatus)level.Status + ") ";
			target.text += "totSt(" + level.TotalStarsCollected + ") ";
			target.text += "\n";
		}
	}
}
