/*
 * Button that quits the application when it is activated.
 */
using UnityEngine;

public class ButtonExit : ZaltariaButton {
	protected override void ButtonActivated () {
		Application.Quit ();
	}
}
