/*
 * Sets this object's horizontal scale to a fixed value for each of two localization languages when
 * it starts. Any other language keeps its scale.
 */
using UnityEngine;
using I2.Loc;

public class ResizeText : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		if(LocalizationManager.CurrentLanguage == "Português")
		{
			transform.localScale = new Vector3(0.5250003f, transform.localScale.y, transform.localScale.z);
		}
		if(LocalizationManager.CurrentLanguage == "English(United States)")
		{
			transform.localScale = new Vector3(2.91375f, transform.localScale.y, transform.localScale.z);
		}	
	}
}
