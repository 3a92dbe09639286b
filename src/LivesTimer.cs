/*
 * Countdown shown as minutes:seconds in a Text, driven by a coroutine that subtracts the update
 * period on each tick. StartTimer first aborts any running countdown, which reports the remainder
 * through the aborted callback. The done callback fires when the count runs out. The started and
 * aborted callbacks default to no-ops, and the done callback defaults to logging a warning.
 */
using UnityEngine;
using System.Collections;

public class LivesTimer : MonoBehaviour
{
    [SerializeField]
    float m_updatePeriodInSeconds = 1.0f;

    [SerializeField]
    private UnityEngine.UI.Text m_timerText;

    float m_seconds;

    #region Callbacks
    public delegate void OnTimerDone();
	public delegate void OnTimerStarted();
	public delegate void OnTimerAborted(float remainder);

	OnTimerDone m_onTimerDone = () =>
	{
		Debug.LogWarning("No callback set for timer.");
	};

	OnTimerStarted m_onTimerStarted = () =>
	{
	};

	OnTimerAborted m_onTimerAborted = (float remainder) =>
	{
	};
    #endregion

    #region MonoBehaviour
    void Start()
    {
        m_timerText.text = MakeTimerText( 0, ':' );
    }
    #endregion

    #region API
    public void SetOnTimerDone( OnTimerDone cb )
    {
        m_onTimerDone = cb;
    }

    public void SetOnTimerStarted( OnTimerStarted cb )
    {
        m_onTimerStarted = cb;
    }

    public void SetOnTimerAborted( OnTimerAborted cb)
    {
        m_onTimerAborted = cb;
    }

    public void StartTimer( float timeInSeconds )
    {
        if(m_seconds > 0)
        {
            AbortTimer();
        }

		m_seconds = timeInSeconds;
		m_onTimerStarted();
		// Started by name so that AbortTimer can stop it with StopCoroutine using the same string.
		StartCoroutine( "UpdateTimerTextCoroutine" );
    }

    public void AbortTimer()
    {
        if( m_seconds > 0 )
        {
            m_onTimerAborted( m_seconds );
            m_seconds = 0;
			StopCoroutine( "UpdateTimerTextCoroutine" );
			m_timerText.text = "0:00";
        }
    }

    public bool IsRunning()
    {
        return m_seconds > 0;
    }
    #endregion

    #region UpdateTimerText coroutine
    private string MakeTimerText(float seconds, char separator = ':')
    {
        // Formats the m_seconds field, not the seconds parameter. For example, 125 gives "2:05",
        // and in Start, with m_seconds still 0, it gives "0:00".
        string minString = Mathf.Floor(m_seconds / 60).ToString();
        string secString = Mathf.Floor(m_seconds % 60).ToString("00");
        return minString + separator + secString;
    }

	IEnumerator UpdateTimerTextCoroutine()
	{
		m_timerText.text = MakeTimerText( m_seconds );
		while( m_seconds > 0 )
		{
			yield return new WaitForSeconds( m_updatePeriodInSeconds );
			// When the period does not divide the start time, m_seconds can go below zero: 2.5
			// with a period of 1 ends at -0.5. The loop then exits and the text is set to 0:00.
			m_seconds -= m_updatePeriodInSeconds;
			m_timerText.text = MakeTimerText( m_seconds );
		}

		m_timerText.text = "0:00";
		m_onTimerDone();
	}
    #endregion
}
