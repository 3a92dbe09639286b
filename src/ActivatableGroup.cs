using UnityEngine;
/// <summary>
/// Turns a set of objects on and off along with this object and flips which listener is live.
/// </summary>
public class ActivatableGroup : ActivatableObject
{
    [SerializeField]
    private GameObject[] activatableObjects;

    /// <summary>
    /// The empty override skips the base Awake, so listeners are set only on the first switch.
    /// </summary>
    protected override void Awake() { }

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
