using UnityEngine;
/// <summary>
/// Turns a set of objects on and off along with this object and flips which listener is live.
/// </summary>
public class ActivatableGroup : ActivatableObject
{
    [SerializeField]
    private GameObject[] activatableObjects;

    /// <summary>
    /// Chooses the first listener from the object's state, as ActivatableSound does: an active group
    /// waits to deactivate, an inactive one to activate, and ignoreInitialState listens for both.
    /// </summary>
    protected override void Awake()
    {
        SwitchActivateListener(ignoreInitialState || !gameObject.activeSelf);
        SwitchDeActivateListener(ignoreInitialState || gameObject.activeSelf);
    }

    protected override void OnDeactivateObject()
    {
        foreach ( GameObject go in activatableObjects )
			if ( go != null )
                go.SetActive( false );

        // Both listeners are removed before SetActive so that callbacks fired by the change cannot
        // re-enter.
        SwitchActivateListener(false);
        SwitchDeActivateListener(false);

        gameObject.SetActive(false);

        // Once deactivated, only the activate listener stays live, so the group can be switched
        // back on.
        SwitchActivateListener(true);
        SwitchDeActivateListener(false);

    }

    protected override void OnActivateObject()
    {
        foreach ( GameObject go in activatableObjects )
            if ( go != null )
                go.SetActive( true );

        SwitchActivateListener(false);
        SwitchDeActivateListener(false);

        gameObject.SetActive(true);

        // Once active, only the deactivate listener is live, the reverse of OnDeactivateObject.
        SwitchActivateListener(false);
        SwitchDeActivateListener(true);
    }

    protected override void OnDestroy()
    {
        SwitchActivateListener(false);
        SwitchDeActivateListener(false);
    }
}
