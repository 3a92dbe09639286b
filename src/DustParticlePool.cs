/*
 * Pools a fixed set of scene particle systems: GetParticleSystem hands out and activates the
 * oldest free one, and ReleaseParticleSystem deactivates it and puts it at the end of the free
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DustParticlePool : MonoBehaviour 
{
    public static DustParticlePool Instance { get; private set; }

    [SerializeField]
    private ParticleSystem[] m_particles;

    private List<ParticleSystem> m_freeSystems;
    // Use this for initialization
    void Awake () 
    {
        if(DustParticlePool.Instance != null)
        {
            // Destroy on the component removes only the older pool component, not its GameObject.
            Destroy(DustParticlePool.Instance);
        }

        Instance = this; 
    
        m_freeSystems = new List<ParticleSystem>();
        m_freeSystems.AddRange(m_particles);
    }
	
    void Start () 
    {
    }

	// Update is called once per frame
	void Update () {
	
	}

    public ParticleSystem GetParticleSystem()
    {
        // The pool never grows; once all systems are handed out, callers get null.
        if(m_freeSystems.Count == 0)
            return null;

        ParticleSystem result = m_freeSystems[0];
        m_freeSystems.RemoveAt(0);

        result.gameObject.SetActive( true );
        return result;
    }

    public void ReleaseParticleSystem(ParticleSystem inDustParticles)
    {
        inDustParticles.gameObject.SetActive(false);
        m_freeSystems.Add(inDustParticles);
    }
}
