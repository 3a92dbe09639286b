/*
 * Flips the global audio pause state each time the button is activated.
 */
using UnityEngine;

public class ButtonAudio : ZaltariaButton
{
    [SerializeField]
    private Menu menu;

    protected override void ButtonActivated()
    {
        AudioListener.pause = !AudioListener.pause;
    }

}
