/*
 * Loads the serialized comic book scene through LoadingManager when the button activates.
 */
using UnityEngine;

public class ButtonComicBook : ZaltariaButton
{
    [SerializeField] private string ComicBookSceneName;

    protected override void ButtonActivated()
    {
        LoadingManager.Instance.SwitchToScene(ComicBookSceneName, false);
    }
}
