/*
 * Puts the localized text for a key into the info popup and returns whether the popup may be
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GenericInfoPopup : MonoBehaviour
{
    [SerializeField]
    private Text m_explained;

    /// <summary>
    /// A null or empty key passes the check untouched; only a non-empty key with empty localized
    /// text returns false, so the caller shows nothing.
    /// </summary>
    public bool Setup(string inReasonI2Key)
    {
        // Check if not null or empty
        if(!string.IsNullOrEmpty(inReasonI2Key) && string.IsNullOrEmpty(ScriptLocalization.Get(inReasonI2Key)))
        {
            Debug.LogError("You must provide a valid I2 localize key in order to use this popup");
            return false;
        }

        m_explained.text = ScriptLocalization.Get(inReasonI2Key) ;

        return true;
    }
}
