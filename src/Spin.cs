/*
 * Turns the RectTransform SpinSpeed degrees about Z each frame, so speed follows frame rate.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

    RectTransform m_transform;
    public float SpinSpeed=5;
    // Initiate references
    void Awake () {

        m_transform = GetComponent<RectTransform> ();
    }
    void Update () {

        m_transform.Rotate (0, 0, SpinSpeed);
    }
}
