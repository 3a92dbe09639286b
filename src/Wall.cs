/*
 * Plays this object's Animation component when it is clicked.
 */
using UnityEngine;

public class Wall : MonoBehaviour 
{
	void OnMouseDown()
	{
		this.GetComponent<Animation>().Play();
	}
}
