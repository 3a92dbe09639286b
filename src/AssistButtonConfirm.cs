using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static events forward button clicks to any listener without a direct reference to the button.
/// </summary>
public class AssistButtonConfirm : MonoBehaviour
{
    /// <summary>
    /// Holder for OnConfirmBuy and OnCancel
    /// </summary>
    public delegate void General();

    /// <summary>
    /// Will be called only if the user clicks on button OK
    /// </summary>
    public static event General OnConfirmBuy;

    /// <summary>
    /// Will be called if cancel in ASSIST and Store
    /// </summary>
    public static event General OnCancel;

    /// <summary>
    /// Call ConfirmBuy
    /// </summary>
    public void Confirm()
    {
        // Does nothing when there are no subscribers.
        if(OnConfirmBuy != null)
        {
            OnConfirmBuy();
        }
    }

    /// <summary>
    /// Call Cancel
    /// </summary>
    public void Cancel()
    {
        if(OnCancel != null)
        {
            OnCancel();
        }
    }
}
