/*
 * Popup whose Setup does nothing and always returns true.
 */
using UnityEngine;

public class FacebookPopup : MonoBehaviour
{
    public bool Setup()
    {
        return true;
    }
}
