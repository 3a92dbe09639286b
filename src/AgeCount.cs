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

	int numberDec;
	int numberUni;
	int completeAge;

	void Start () 
	{		
		numberDec =0;
		numberUni =0;

		// The tens digit is age[0] and the units digit is age[1].
		GameObject teste = age[0];
		teste.GetComponent<Text> ().text = ""+numberDec;
		teste = age[1];
		// Both start at zero, so writing numberDec here shows the same text.
		teste.GetComponent<Text> ().text = ""+numberDec;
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
		GameObject number1,bControl;
		if (dec) 
		{
			number1 = age[0];
			numberDec=(numberDec+number);
			if (numberDec<0) 
			{				
				bControl = bDec[0];
				// A half-transparent arrow marks the digit at its lowest; any other result
				// restores it.
				bControl.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				numberDec =0;
			}
			else
			{
				bControl = bDec[0];
				bControl.GetComponent<SpriteRenderer>().color = Color.white;

			}
			if (numberDec>9)
			{
				bControl = bDec[1];
				bControl.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				numberDec =9;
			}
			else
			{
				bControl = bDec[1];
				bControl.GetComponent<SpriteRenderer>().color = Color.white;
				
			}

			number1.GetComponent<Text>().text = ""+numberDec;	//ajust to the text that the user will because of age.
			
		}
		if(!dec) 
		{
			number1 = age[1];
			numberUni=(numberUni+number);
			if (numberUni<0) 
			{
				bControl = bUnit[0];
				bControl.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				numberUni =0;
			}
			else
			{
				bControl = bUnit[0];
				bControl.GetComponent<SpriteRenderer>().color = Color.white;
				
			}
			if (numberUni>9)
			{
				bControl = bUnit[1];
				bControl.GetComponent<SpriteRenderer>().color = Color.Lerp(Color.white, Color.clear, 0.5f);
				numberUni =9;
			}
			else
			{
				bControl = bUnit[1];
				bControl.GetComponent<SpriteRenderer>().color = Color.white;
				
			}
			number1.GetComponent<Text>().text = ""+numberUni;	//ajust to the text that the user will because of age.
			
		}
		// Age is tens times ten plus units, e.g. 3 and 5 give 35, at most 99.
		completeAge = (numberDec*10)+numberUni;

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
