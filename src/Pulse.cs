/*
 * Animates the object in an endless cycle. PulseIn and PulseOut are coroutines that each run for
 * their configured time and then start the other. In Grow mode they ramp the uniform local scale
 * linearly between m_minPulseValue and m_maxPulseValue. In Hide mode they lerp the renderer's
 * material colour between clear and white. Setting pulseIsLocked pauses progress without stopping
 * the coroutine, because the timer only advances while unlocked.
 */
using UnityEngine;
using System.Collections;

public class Pulse : MonoBehaviour
{

    [SerializeField]
    private float m_maxPulseValue = 1f, m_minPulseValue = 0f;
    [SerializeField]
    private float m_pulseInTime = 2f, m_pulseOutTime = 2f;
    [SerializeField]
    private pulseType m_pulseType;
    [SerializeField]
    public bool pulseIsLocked = false;
    /// <summary>
    /// Holds max minus min; Start sets it before the first PulseIn runs.
    /// </summary>
    private float pulseDif = 0f;

    public enum pulseType
    {
        Grow,
        Shrink,
        Hide
    }
    // Use this for initialization
    void Start()
    {
        pulseDif = m_maxPulseValue - m_minPulseValue;
        StartCoroutine(PulseIn());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator PulseIn()
    {
        float timer = 0;
        switch (m_pulseType)
        {
            case pulseType.Grow:
                while (true)
                {
                    if (!pulseIsLocked)
                    {
                        // A linear ramp: with min 0, max 1 and m_pulseInTime 2, a timer of 1 gives
                        // scale 0.5.
                        float pulseValue = m_minPulseValue + pulseDif * timer / m_pulseInTime;
                        Vector3 scalePulse = new Vector3(pulseValue, pulseValue, pulseValue);
                        transform.localScale = scalePulse;
                        // The timer grows after the scale is applied, so the first frame shows
                        // exactly m_minPulseValue.
                        timer += Time.deltaTime;

                        if (timer >= m_pulseInTime)
                        {
                            // Starting the opposite phase and then breaking ends this coroutine,
                            // so only one phase runs at a time and the cycle never stops on its
                            // own.
                            StartCoroutine(PulseOut());
                            break;
                        }
                    }
                    yield return null;
                }
                break;
            case pulseType.Hide:
                // Hide begins each in-phase fully clear.
                this.GetComponent<Renderer>().material.color = Color.clear;
                while (true)
                {
                    if (!pulseIsLocked)
                    {
                        timer += Time.deltaTime;
                        // Color.Lerp clamps its factor to 0..1, so with min 0 and max 1 the colour
                        // goes from clear to white over m_pulseInTime.
                        this.GetComponent<Renderer>().material.color = Color.Lerp(Color.clear, Color.white, m_minPulseValue + pulseDif * timer / m_pulseInTime);

                        if (timer >= m_pulseInTime)
                        {
                            StartCoroutine(PulseOut());
                            break;
                        }
                    }
                    yield return null;
                }
                break;
        }
    }
    IEnumerator PulseOut()
    {
        float timer = 0;
        switch (m_pulseType)
        {
            case pulseType.Grow:
                while (true)
                {
                    if (!pulseIsLocked)
                    {

                        // Mirrors PulseIn, counting down from m_maxPulseValue to m_minPulseValue.
                        float pulseValue = m_maxPulseValue - pulseDif * timer / m_pulseOutTime;
                        Vector3 scalePulse = new Vector3(pulseValue, pulseValue, pulseValue);
                        transform.localScale = scalePulse;
                        timer += Time.deltaTime;

                        if (timer >= m_pulseOutTime)
                        {
                            StartCoroutine(PulseIn());
                            break;
                        }
                    }
                    yield return null;
                }
                break;
            case pulseType.Hide:
                this.GetComponent<Renderer>().material.color = Color.white;
                while (true)
                {
                    if (!pulseIsLocked)
                    {
                        timer += Time.deltaTime;
                        this.GetComponent<Renderer>().material.color = Color.Lerp(Color.white, Color.clear, m_minPulseValue + pulseDif * timer / m_pulseOutTime);

                        if (timer >= m_pulseOutTime)
                        {
                            StartCoroutine(PulseIn());
                            break;
                        }
                    }
                    yield return null;
                }
                break;
        }
    }
}
