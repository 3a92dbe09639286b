/*
 * Switches to the scene named in the inspector through the loading manager when activated.
 */
using UnityEngine;

public class ButtonChangeScene : ZaltariaButton
{
    [SerializeField]
    private string SceneName;

    protected override void ButtonActivated()
    {
        LoadingManager.Instance.SwitchToScene(SceneName, false);
    }
}
