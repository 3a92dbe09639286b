/*
 * Flips menuStatus on each press, activating and showing the popup menu when it becomes true and
 * hiding it otherwise.
 */
using UnityEngine;

public class ButtonMenuPopup : ZaltariaButton 
{
	[SerializeField]
	private MenuInStageSelect popupMenu;

	[SerializeField]
	public bool menuStatus;

	protected override void ButtonActivated()
	{
		menuStatus = !menuStatus ;
		
		if (menuStatus)
		{
			if(!popupMenu.gameObject.activeInHierarchy)
				popupMenu.gameObject.SetActive(true);
			
			popupMenu.Show();
		}
		else
		{
			popupMenu.Hide();
		}
	}
}
