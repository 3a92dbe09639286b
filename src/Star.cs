/*
 * Shows one star as on, off or hidden by switching two child objects. Hiding takes priority; the
 * on state is still stored while hidden and is reapplied when the star is shown.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	
	[SerializeField]
	private GameObject starOn;
	
	[SerializeField]
	private GameObject starOff;
	
	[SerializeField]
	private bool isOn = false;
	public bool IsOn
	{
		get
		{
			return isOn;
		}
		
		set{
			SetOn(value);
		}
	}
	
	[SerializeField]
	private bool isVisible = true;
	public bool IsVisible
	{
		get
		{
			return isVisible;
		}
		
		set{
			SetVisible(value);
		}
	}
	
	// Use this for initialization
	void Start () {
		// Applies the serialized values. When visible, SetVisible already calls SetOn, so the next
		// line repeats it harmlessly.
		SetVisible(isVisible);
		SetOn(isOn);
	}
	
	public void ToggleOnOff(){
		SetOn(!isOn);
	}
	
	public void SetOn(bool on){
		// A hidden star only stores the state; SetVisible(true) applies it.
		isOn = on;
		if (!isVisible) {
			return;
		}
		if (on) {
			starOn.SetActive(true);
			starOff.SetActive(false);
		
		}
		else{
			starOn.SetActive(false);
			starOff.SetActive(true);
		}
	}
	
	public void ToggleVisibility(){
		SetVisible(!isVisible);
	}
	
	public void SetVisible(bool visible){
		isVisible = visible;
		if (visible) {
			SetOn(isOn);
		}
		else{
			// Both children are switched off, so a hidden star shows neither sprite.
			starOn.SetActive(false);
			starOff.SetActive(false);
		}
	}
}
