/*
 * On wake, hides every object in the list, then switches on a random set of distinct objects whose
 * size is VisibleNumber, capped at the list length.
 */
using UnityEngine;

public class ObjectRandomizer : MonoBehaviour 
{
	[SerializeField]
	public GameObject[] ObjectList;

	[SerializeField]
	public int VisibleNumber;

	void Awake()
	{
		VisibleNumber = VisibleNumber <= ObjectList.Length ? VisibleNumber : ObjectList.Length;	//if there are more visible than objects, show all of them
		for(int i = 0; i < ObjectList.Length; i++)
		{
			ObjectList[i].SetActive(false);
		}

		int currentVisible = 0;
		while(currentVisible < VisibleNumber)
		{
			// Picks are redrawn until an inactive object is hit, so an object is never counted
			// twice.
			int currentIndex = Random.Range (0, ObjectList.Length);
			if(!ObjectList[currentIndex].activeSelf)
			{
				ObjectList[currentIndex].SetActive (true);
				currentVisible++;
			}
		}
	}

}
