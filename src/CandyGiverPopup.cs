using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Candy reward popup; Setup fills the texts and returns false when the popup should not be shown.
/// </summary>
public class CandyGiverPopup : MonoBehaviour
{
    [SerializeField]
    private Text m_reason;

    [SerializeField]
    private Text m_candyAmount;

    [SerializeField]
    private Text m_candies;

    /// <summary>
    /// Set this instance.
    /// </summary>
    /// <param name="inReasonI2Key">In reason uses I2Localization.</param>
    /// <param name="inQuantity">In quantity.</param>
    public bool Setup(string inReasonI2Key, int inQuantity)
    {
        // Check if not null or empty
        if(!string.IsNullOrEmpty(inReasonI2Key) && string.IsNullOrEmpty(ScriptLocalization.Get(inReasonI2Key)))
        {
            Debug.LogError("You must provide a valid I2 localize key in order to use this popup");
            return false;
        }

        // If quantity is less or equals to zero don't waste your time
        if(inQuantity <= 0)
        {
            Debug.LogError("If you are not giving any candy there is no use to show this pop up. Quantity should not be less or equal to zero.");
            return false;
        }

        // Just show candy or candies
        if(inQuantity == 1)
        {
            m_candies.text = ScriptLocalization.Get("Candy!");
        }
        else
        {
            m_candies.text = ScriptLocalization.Get("Candies!");
        }

        // Put the reason.
        m_reason.text = ScriptLocalization.Get(inReasonI2Key);
        m_candyAmount.text = inQuantity.ToString();

        return true;
    }
}
