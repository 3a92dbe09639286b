/*
 * Toggles the map canvas between two states when this object's button is clicked. Each click plays
 * the in or out sound for the current state, flips the state and fires the canvas animator's
 * ChangeState trigger. Enabling the object resets the state to out.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class Pulley : MonoBehaviour
{

    [SerializeField] private Canvas m_mapCanvas = null;
    [SerializeField] private AudioSourceTemplate m_pulleyIn = null;
    [SerializeField] private AudioSourceTemplate m_pulleyOut = null;
    private AudioSource m_audioSourceIn = null;
    private AudioSource m_audioSourceOut = null;
    private bool m_in = false;

    private void Awake()
    {
        if (m_mapCanvas == null) {
            Debug.LogError("No map canvas defined in pulley class.");
            // Destroy takes effect later, so the return keeps the click listener from being added.
            Destroy(this);
            return;
        }


        GetComponent<Button>().onClick.AddListener(() => { this.ChangeState(); });
    }

    private void OnEnable()
    {
        // Every re-enable starts from the out state, whatever the canvas animator shows.
        m_in = false;
    }

    // Use this for initialization
    void Start()
    {
        m_audioSourceOut = AudioManager.Instance.InstantiateSFX(m_pulleyOut, gameObject);
        m_audioSourceIn = AudioManager.Instance.InstantiateSFX(m_pulleyIn, gameObject);
        
    }

    public void ChangeState()
    {
        if (!m_in) {
            if (m_audioSourceIn != null) {
                m_audioSourceIn.Play();
            }
        } else {
            if (m_audioSourceOut != null) {
                m_audioSourceOut.Play();
            }
        }
        m_in = !m_in;
        // Requires an Animator on the map canvas object.
        m_mapCanvas.GetComponent<Animator>().SetTrigger("ChangeState");
    }


}
