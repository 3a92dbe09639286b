/*
 * Button that hides the assigned in-game menu when activated; Menu.Hide also lifts the pause that
 * menu set.
 */
using UnityEngine;

public class ButtonContinue : ZaltariaButton {
    [SerializeField]
	MenuInGame	menuInGame;
	
	protected override void ButtonActivated () {
		menuInGame.Hide ();
	}
}
