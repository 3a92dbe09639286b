using System.Collections;
using System;
using UnityEngine;
using System.Linq;


/// <summary>
/// Spawns pooled particles, smoke, one box and one text at this transform after a random delay,
/// then plays a sound and recycles itself after ExplosionDuration.
/// </summary>
public class BrickExplosion : MonoBehaviour
{
	[SerializeField]
	public AudioSource[] explosionAudio;

	[SerializeField]
    public float ExplosionDuration;

    [HideInInspector]
    public GameObject ExposionTarget;

    //Should the explosion start on enable?
    [SerializeField]
    private bool autoplayExplision;

    //Objects to spawn
    [SerializeField]
    public GameObject[] smokeObjects;
    [SerializeField]
    public GameObject[] particleObjects;
    [SerializeField]
    public GameObject[] boxObjects;
    [SerializeField]
    public GameObject[] textObjects;
    
    //Number of explosions
    [SerializeField]
    public int particleCount;
    [SerializeField]
    private bool particleVaryWithRadius;
    [SerializeField]
    public int smokeCount;
    public float horizontalSmokeDispersion;
    public float verticalSmokeDispersion;
    
    //rotaCAo da particula
    public float smokeRotation;

    //Random Time delay before effect
    public float minDelay;
    public float maxDelay;

    //variables necessary to scale the explosion to fit the brick
    private float explosionRadius = -1;
    /// <summary>
    /// Set only when a positive radius was given, so the default of -1 leaves prefab sizes
    /// untouched.
    /// </summary>
    private bool radiusScaling;

    void Awake()
    {
        //Create Pools
        var objects = smokeObjects.Union(particleObjects).Union(boxObjects).Union(textObjects);
        // Union drops prefabs listed in more than one array, so each gets only one pool.
        foreach (GameObject pooledObject in objects)
            pooledObject.CreatePool(2);
    }

    // Use this for initialization
	void Start()
	{
        // Random.Range needs min not above max; raising maxDelay keeps the range valid.
        if (minDelay>maxDelay) //just in case...
            maxDelay=minDelay;

        if (explosionRadius > 0)
        {
            radiusScaling = true;
        }
	}

    /// <summary>
    /// Call before the explosion starts; a radius of zero or less turns any earlier scaling off.
    /// </summary>
    public void EnforceRadius(float radius)
    {
        explosionRadius = radius;
        radiusScaling = explosionRadius > 0;
    }


	/// <summary> 
	/// Explode this instance from external script. 
	/// </summary>
    public void Explode()
	{
        // Activating an inactive object runs OnEnable, which with autoplay on has started the
        // explosion already.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            if (autoplayExplision)
                return;
        }

        StartCoroutine(WaitToExplode());
	}

    
    /// <summary>
    /// Simply a callback to play the explosion animations after a certain time has passed.
    /// </summary>
    void OnEnable()
    {
        if (autoplayExplision)
            StartCoroutine(WaitToExplode());
    }
    
    void OnDisable()
    {
    }

   
    /// <summary>
    /// Actually spawn all defined objects. This is called by call to Explode()
    /// </summary>
    void StartExplosion()
    {
        if (particleObjects.Length > 0)
            for (int i = 0; i<particleCount ; i++)
            {
                // Spawned as children, so the effects move and get disabled with this object.
                GameObject particle = particleObjects[UnityEngine.Random.Range(0, particleObjects.Length)].Spawn(transform, Vector3.zero, Quaternion.identity);

				if(particleVaryWithRadius && radiusScaling)
				{
					// Speed follows the radius, e.g. radius 2 gives speed 3; without a radius the
					// prefab speed stays.
					particle.GetComponent<ParticleExplosion>().speed = explosionRadius * 1.5f;
				}

            }
        if (smokeObjects.Length > 0)
            for (int i = 0; i < smokeCount; i++) {
                var smokeDispersionOffset = new Vector3(UnityEngine.Random.Range(-horizontalSmokeDispersion, horizontalSmokeDispersion),
                                                 UnityEngine.Random.Range(-verticalSmokeDispersion, verticalSmokeDispersion),
                                                 0);
                // Offsets are spread evenly within plus or minus the dispersion on each axis, in
                // local space.
                GameObject smoke = smokeObjects[UnityEngine.Random.Range(0, smokeObjects.Length)].Spawn(transform, smokeDispersionOffset, Quaternion.identity);
            }
        if (boxObjects.Length > 0)
        {
            GameObject box = boxObjects[UnityEngine.Random.Range(0, boxObjects.Length)].Spawn(transform, Vector3.zero, Quaternion.identity);

            //Let's assume the radius is also the height of the brick.
            if (radiusScaling)
            {
                // Doubled because BoxExplosion treats scaleTo as a full width while the radius is
                // half of it.
                box.GetComponent<BoxExplosion>().scaleTo = explosionRadius * 2;
            }
        }
        if (textObjects.Length > 0)
        {
            GameObject text = textObjects[UnityEngine.Random.Range(0, textObjects.Length)].Spawn(transform, Vector3.zero, Quaternion.identity);
            if (radiusScaling)
            {
                text.GetComponent<BoxExplosion>().scaleTo = explosionRadius * 2;
            }
        }
        //Call the coroutine to kill the explosion.
        StartCoroutine(KillOnAnimationEnd());
    }

    #region COROUTINES

    IEnumerator WaitToExplode()
    {
        // A maxDelay of zero or less skips the wait entirely, whatever minDelay is.
        if (maxDelay > 0)
            yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, maxDelay));

        StartExplosion();
    }
     
    /// <summary>
    /// Delete this instance.
    /// </summary>
	IEnumerator KillOnAnimationEnd()
    {
        //Wait until the animation ends.
        yield return new WaitForSeconds(ExplosionDuration);

		//TEST AUDIO PLAYBACK
		if (explosionAudio != null && explosionAudio.Length > 0) {
			explosionAudio [UnityEngine.Random.Range (0, explosionAudio.Length)].Play ();
		}
        // Sound starts right before recycling, so it is cut off if recycling disables this object.
        this.Recycle<BrickExplosion>();
    }

    #endregion //COROUTINES
}
