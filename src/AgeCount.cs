using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Analytics;

public class AgeCount : MonoBehaviour 
{

	/// <summary> 
	///Unic object that hold the age number
	/// </summary>
	[SerializeField]
	public GameObject[] age;  
	/// <summary> 
	///Button Continue
	/// </summary>	
	[SerializeField]
	public GameObject bContine;
	/// <summary> 
	///Button decrease that holds the two buttons &lt;,&gt;
	/// </summary>	
	[SerializeField]
	public GameObject[] bDec;
	/// <summary> 
	///Button up that holds the two buttons &lt;,&gt;
	/// </summary>	
	[SerializeField]
	public GameObject[] bUnit;

	int tens;
	int units;
	int completeAge;

	void Start () 
	{		
		tens =0;
		units =0;

		// The tens digit is age[0] and the units digit is age[1].
		GameObject digitLabel = age[0];
		digitLabel.GetComponent<Text> ().text = ""+tens;
		digitLabel = age[1];
		// Both start at zero, so writing tens here shows the same text.
		digitLabel.GetComponent<Text> ().text = ""+tens;
		completeAge = 0;
	}
	
	void Update () 
	{
	}

	/// <summary> 
	///To receive the number of the button and the type of number. 
	///<param name="dec"> Type of Number </param>
	///<param name="number"> Decrease and increase number </param>
	///</summary>

	public void InputCountAge(bool dec, int number)
	{
		GameObject digitLabel,arrowButton;
		if (dec) 
		{
			digitLabel = age[0];
			tens=(tens+number);
			if (tens<0) 
			{				
				arrowButton = bDec[0];
				// A half-transparent arrow marks the digit at its lowest; any other result
				// restores it.
				arrowButton.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				tens =0;
			}
			else
			{
				arrowButton = bDec[0];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.white;

			}
			if (tens>9)
			{
				arrowButton = bDec[1];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				tens =9;
			}
			else
			{
				arrowButton = bDec[1];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.white;
				
			}

			digitLabel.GetComponent<Text>().text = ""+tens;	//ajust to the text that the user will because of age.
			
		}
		if(!dec) 
		{
			digitLabel = age[1];
			units=(units+number);
			if (units<0) 
			{
				arrowButton = bUnit[0];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				units =0;
			}
			else
			{
				arrowButton = bUnit[0];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.white;
				
			}
			if (units>9)
			{
				arrowButton = bUnit[1];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				units =9;
			}
			else
			{
				arrowButton = bUnit[1];
				arrowButton.GetComponent<SpriteRenderer>().color = Color.white;
				
			}
			digitLabel.GetComponent<Text>().text = ""+units;	//ajust to the text that the user will because of age.
			
		}
		// Age is tens times ten plus units, e.g. 3 and 5 give 35, at most 99.
		completeAge = (tens*10)+units;

		// Continue is shown only for a nonzero age.
		if (completeAge>0)
		{
			bContine.SetActive(true);
		}
		else if(completeAge==0)
		{
			bContine.SetActive(false);
		}
		// Saved on every press, so leaving early still keeps the last value.
		PlayerPrefs.SetInt ("Age",completeAge);
	}

}
