/*
 * Offers candy for watching a video ad. ShowVideo asks AdManager to play it, and the result
 * callback stores whether the video was watched, starts hiding the canvas and raises
 * OnCompletedVideo. After the hide completes, the popup either grants m_candyAmount candy and
 * shows the candy-giver popup, or shows an error popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VideoForCandyPopup : MonoBehaviour
{
    public static UnityAction<bool> OnCompletedVideo;

    [SerializeField]
    private int m_candyAmount = 10;

    [SerializeField]
    private Text m_candyText;

    // If true user watched the video until the end
    private bool m_watched;

    void Awake()
    {
        // The shown amount is set once, so a later change to m_candyAmount is not reflected in the
        // text.
        m_candyText.text = m_candyAmount.ToString();
    }

    public void ShowVideo()
    {
        m_watched = false;

        // Deferred to the hide callback because PopupCanvasManager refuses a new popup while this
        // one is still active.
        UnityAction candyGiverCallback = delegate
        {
            if (m_watched)
            {
                CandyManager.Instance.AddCandyFree(m_candyAmount, false);
                PopupCanvasManager.Instance.ShowCandyGiver("VideoAdWatchFull", m_candyAmount);
            }
            else
            {
                PopupCanvasManager.Instance.ShowCGenericError("VideoWatchIncomplete");
            }
        };
            
        UnityAction<bool> callback = (bool watched) =>
            {
                // Stored in the field so the deferred hide callback reads the result of this
                // playback.
                m_watched = watched;
                PopupCanvasManager.Instance.HideCanvas(candyGiverCallback);

                if (OnCompletedVideo != null)
                {
                    OnCompletedVideo(m_watched);
                }
            }; 

        AdManager.Instance.ShowVideo(callback, AdLocation.Map);
    }
}
