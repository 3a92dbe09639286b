using UnityEngine;
using System.Collections;

/// <summary>
/// Scales in from zero, holds for explosionDuration, then scales back to zero and returns to its
/// pool after fadeDuration, with real time ignored by iTween for the scale tweens.
/// </summary>
public class BoxExplosion : MonoBehaviour
{
    private enum explosionSTAGE
    {
        WAIT,
        EXPLODING,
        FADING,
        DELETING
    }

    private explosionSTAGE CurrentState;

    public float explosionDuration = 1f;
    public float fadeDuration = 1f;

    public iTween.EaseType easetype;
    
    /// <summary>
    /// Frames to wait after enable before scaling up; zero or less starts at once.
    /// </summary>
    public int waitFrames = 0;
    private int currentWaitFrames;

    public float scaleTo = 1f;
    public float scaleFrom;
    public float scaleUpTime = 0.5f;
    public float scaleDownTime = 0.5f;

    //stores the itween properties;
    public Hashtable hash;

    public float ongoingTime;

    public float spritePxPerUn = 100f;
    public int spriteVisibleWidth = 100;
    private float scaleUnit = 1f;

    /// <summary>
    /// Called when the object is loaded.
    /// </summary>
    private void Awake()
    {
        //hide baloon
        transform.localScale = Vector3.zero;

        
        // World units the sprite's visible part covers at scale 1, e.g. 100 px at 100 px per unit
        // gives 1, so scaleTo is a size in world units.
        scaleUnit = spriteVisibleWidth/spritePxPerUn;
    }

    /// <summary>
    /// Called when [enable].
    /// </summary>
    private void OnEnable()
    {
        // Pooled objects are re-enabled on every spawn, so the wait and the tween restart here.
        if (waitFrames <= 0)
        {
            CurrentState = explosionSTAGE.EXPLODING;
            Explode();
        }
        else
        {
            currentWaitFrames = waitFrames;
            CurrentState = explosionSTAGE.WAIT;
        }
    }

    /// <summary>
    /// Explodes this instance.
    /// </summary>
    private void Explode()
    {
        // Explode refuses to run while still in WAIT, so OnEnable and Update leave WAIT before
        // calling it.
        if (CurrentState == explosionSTAGE.WAIT)
            return;


		//reset scale 
		transform.localScale = Vector3.zero;
        
        hash = iTween.Hash("ignoretimescale", true, "easetype", easetype ,"time", scaleUpTime, "space", Space.World);
        // Dividing by scaleUnit turns a world size into a scale, e.g. scaleTo 2 with scaleUnit 0.5
        // gives scale 4.
        hash["scale"] = Vector3.one * scaleTo / scaleUnit;
        iTween.ScaleTo(gameObject, hash);

        CurrentState = explosionSTAGE.EXPLODING;
        // Both durations are timed from this reset, so fadeDuration starts counting only once
        // fading begins.
        ongoingTime = 0;
    }

    /// <summary>
    /// Fades this instance.
    /// </summary>
    private void Fade()
    {
        ongoingTime = 0;

        CurrentState = explosionSTAGE.FADING;

        hash = iTween.Hash("ignoretimescale", true, "easetype", easetype ,"time", scaleDownTime, "space", Space.World);
        hash["scale"] = Vector3.zero;
        iTween.ScaleTo(gameObject, hash);
    }
     
    /// <summary>
    /// Called once per frame
    /// </summary>
    private void Update()
    {
        // Watch out for time being scaled to zero.
        ongoingTime += Time.deltaTime;
                
        switch (CurrentState)
        {
            case explosionSTAGE.WAIT:
                // Counts frames, not seconds, so the wait length depends on frame rate.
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
                // Recycled once fadeDuration passes even if the scale-down tween is still running.
                if (ongoingTime > fadeDuration)
                    this.Recycle<BoxExplosion>();
                break;

        }
    }
}
