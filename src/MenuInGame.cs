/*
 * Menu used during play; its Show and Hide only call the base Menu behaviour.
 */
using UnityEngine;

public class MenuInGame : Menu {
    [SerializeField]
    GameObject buttonPause;

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
