/*
 * Grows the object by sampling m_curve from time 0 to the curve's last key. The sample scales
 * m_sizeTo, and the animation plays in unscaled time. At the end it raises FinishedGrowing.
 * ReverseAndDeactivate plays the same curve backward and then raises FinishedShrinking and
 * deactivates the object. Each enable restarts the grow from m_sizeFrom.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasRenderer))]
public class UIWiggler : MonoBehaviour
{
    public UnityAction FinishedGrowing;
    public UnityAction FinishedShrinking;
    private float m_lerp;
    [SerializeField]
    private AnimationCurve m_curve;
    private float m_maxTime;
    [SerializeField]
    private Vector3 m_sizeFrom;
    [SerializeField]
    private Vector3 m_sizeTo;
    public bool Reversed { get; private set; }
    private bool m_deactivate;
	[SerializeField]
	private AudioSourceTemplate m_audioIn;
	[SerializeField]
	private AudioSourceTemplate m_audioOut;
	private AudioSource m_audioSourceIn;
	private AudioSource m_audioSourceOut;

    private void Awake()
    {
        // The curve's length is its last key time. The curve must have at least one key.
        m_maxTime = m_curve.keys[m_curve.keys.Length - 1].time;
    }

    private void OnEnable()
    {
        m_deactivate = false;
        m_lerp = 0;
        transform.localScale = m_sizeFrom;
        Reversed = false;
    }

	private void Start()
	{
		m_audioSourceOut = AudioManager.Instance.InstantiateSFX(m_audioOut, gameObject);
		m_audioSourceIn = AudioManager.Instance.InstantiateSFX(m_audioIn, gameObject);
	}

	void Update ()
	{
	    // Once past the end of the curve the wiggler stays idle until re-enabled or reversed.
	    if(m_lerp > m_maxTime)
        {
            return;
        }

		// m_lerp is exactly 0 only on the first frame after OnEnable, so the in sound plays once
		// for each grow.
		if(m_lerp == 0 && m_audioSourceIn != null)
		{
			m_audioSourceIn.Play();
		}

        float multiplier = m_curve.Evaluate(m_lerp);

        transform.localScale = multiplier * m_sizeTo;

        if(Reversed)
        {
            m_lerp -= Time.unscaledDeltaTime;
        }
        else
        {
            m_lerp += Time.unscaledDeltaTime;
        }

        if(m_lerp > m_maxTime)
        {
            // Snaps to the exact final size before notifying listeners such as
            // QuestLine.OnShowComplete.
            transform.localScale = m_sizeTo;
            if(FinishedGrowing != null)
			{
				FinishedGrowing();
			}
            CheckDeactivate();
        }
        else if(m_lerp < 0)
        {
            // Clearing Reversed here lets the next enable grow forward again.
            Reversed = false;
            transform.localScale = m_sizeFrom;
            if (FinishedShrinking != null)
            {
                FinishedShrinking();
            }
            CheckDeactivate();
        }
	}

    private void CheckDeactivate()
    {
        if(m_deactivate)
        {
            // The flag is cleared so a later enable does not deactivate the object again.
            gameObject.SetActive(false);
            m_deactivate = false;
        }
    }

    public void ReverseAndDeactivate()
    {
        if(!gameObject.activeInHierarchy)
        {
            // An inactive object gets no Update, so the reverse could never finish.
            return;
        }
        // Setting m_lerp to exactly m_maxTime, not past it, lets Update run again and walk the
        // curve backward.
        m_lerp = m_maxTime;
        Reversed = true;
        m_deactivate = true;

		if (m_audioSourceOut != null)
		{
			m_audioSourceOut.Play();
		}
    }
}
