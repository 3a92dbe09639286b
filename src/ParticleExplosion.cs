/*
 * Drives one pooled particle through wait, grow, shrink and recycle. OnEnable either explodes at
 * once or counts down waitFrames frames in Update. Explode scales the particle up with iTween and
 * launches its Rigidbody2D within 45 degrees of vertical; Update calls Fade after
 * explosionDuration, and once fadeDuration passes after that, the object returns to its pool.
 * ongoingTime is reset at each stage, so each duration is measured per stage. The methods are
 * virtual so subclasses such as ScoreExplosion can override them.
 */
using UnityEngine;
using System.Collections;

public class ParticleExplosion : MonoBehaviour
{
    private enum explosionSTAGE
    {
        WAIT,
        EXPLODING,
        FADING,
        DELETING
    }

    private explosionSTAGE CurrentState;

    public iTween.EaseType easetype;
    
    private int currentWaitFrames;
    public int waitFrames=1;
    public float explosionDuration = 1f;
    public float fadeDuration = 1f;

    public float scaleTo = 1f;
    public float scaleFrom;
    public float scaleUpTime = 0.5f;
    public float scaleDownTime = 0.5f;

    //angular movement from 'spin'
    public float angularVelocity;

    //stores the itween properties;
    public Hashtable hash;
    
    private float ongoingTime;
    
    public float speed=1f;

    /// <summary>
    /// Called when the object is loaded.
    /// </summary>
	protected virtual void Awake()
	{
		
	}
    
    /// <summary>
    /// Called when [enable].
    /// </summary>
	protected virtual void OnEnable()
	{
        if (waitFrames <= 0)
            Explode();
        else
        {
            // Counting down in Update delays the explosion by that many frames; for example,
            // waitFrames 1 explodes on the first Update.
            currentWaitFrames = waitFrames;
            CurrentState = explosionSTAGE.WAIT;
        }
    }
    
    /// <summary>
    /// Explodes this instance.
    /// </summary>
	protected virtual void Explode()
	{
        if (CurrentState == explosionSTAGE.WAIT)
            return;
        
        //reset scale 
        transform.localScale = new Vector3(scaleFrom, scaleFrom, scaleFrom);

        ongoingTime = 0;
        
        CurrentState = explosionSTAGE.EXPLODING;
        // Setting ignoretimescale to false ties the tween to scaled time, matching Update's use of
        // Time.deltaTime.
        hash = iTween.Hash("ignoretimescale", false, "easetype", easetype ,"time", scaleUpTime, "space", Space.World);
        hash["scale"] = new Vector3(scaleTo, scaleTo, scaleTo);

        iTween.ScaleTo(gameObject, hash);

        // Converts a random whole degree in -45..44 to radians; for example, 30 gives about 0.523.
        float angle = ((2f * 3.14f) / 360f) * UnityEngine.Random.Range(-45, 45);
        // Each axis draws its own factor between half and double speed, so both direction and
        // magnitude vary.
        GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sin(angle)*(UnityEngine.Random.Range(speed / 2, speed* 2)), Mathf.Cos(angle)*(UnityEngine.Random.Range(speed / 2, speed * 2)));

        // Spin direction follows the launch side, so a positive angle gets a negative angular
        // velocity.
        if (angle > 0)
            GetComponent<Rigidbody2D>().angularVelocity = -angularVelocity;
        else
            GetComponent<Rigidbody2D>().angularVelocity = angularVelocity;
    }
    
    /// <summary>
    /// Fades this instance.
    /// </summary>
	protected virtual void Fade()
	{
        ongoingTime = 0;

        CurrentState = explosionSTAGE.FADING;

        hash = iTween.Hash("ignoretimescale", false, "easetype", easetype ,"time", scaleDownTime, "space", Space.World);
        hash["scale"] = new Vector3(0f, 0f, 0f);
        iTween.ScaleTo(gameObject, hash);
    }
    
    /// <summary>
    /// Update this instance.
    /// </summary>
	private void Update()
	{
        // Watch out for time being scaled to zero.
        ongoingTime += Time.deltaTime;
                
        switch (CurrentState)
        {
            case explosionSTAGE.WAIT:
                currentWaitFrames--;
                if (currentWaitFrames <= 0) {
                    CurrentState = explosionSTAGE.EXPLODING;
                    Explode();
                }
                break;
                
            case explosionSTAGE.EXPLODING:
                if (ongoingTime > explosionDuration)
                    Fade();
                break;
                
            case explosionSTAGE.FADING:
                if (ongoingTime > fadeDuration)
                    this.Recycle<ParticleExplosion>();
                break;

        }
    }
}
