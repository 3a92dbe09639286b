/*
 * Shows whole seconds elapsed in the level, truncated from LevelManager's TimeElapsed, while the
 * game is not finished. The Text is rewritten only when the second changes, and it keeps its last
 * value once the game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour 
{
	[HideInInspector]
	int counter;

	string counterString;

	[SerializeField]
	Text textMesh;

	#region MonoBehaviour
	void Start () 
	{
		counter = 0;
		
		counterString = counter.ToString();		
		textMesh.text = counterString;
	}

	void Update () 
	{
		if( !LevelManager.Instance.IsGameFinished )
		{
			UpdateScore( (int)LevelManager.Instance.TimeElapsed );
		}
	}
	#endregion

	public void UpdateScore(int value)
	{
		if ( counter == value ) 
		{
			return;
		}
		counter = value;
		counterString = counter.ToString ();
		
		textMesh.text = counterString;
	}
}
