using UnityEngine;
using System.Collections;


/// <summary>
/// Returns smoke to its pool after SmokeDuration, restarting the count each time it is spawned.
/// </summary>
public class SmokeExplosion : MonoBehaviour
{
    [SerializeField]
    public float SmokeDuration;

    /// <summary>
    /// Callback to kill the object after the appropriate time
    /// </summary>
	private void OnEnable()
	{
        //KillOnAnimationEnd
        StartCoroutine(KillOnAnimationEnd());

    }

    /// <summary>
    /// Delete this instance.
    /// </summary>
    IEnumerator KillOnAnimationEnd()
    {
        //Wait until the animation ends.
        yield return new WaitForSeconds(SmokeDuration);

        // Counted in scaled time, so a time scale of zero holds the smoke on screen.
        this.Recycle<SmokeExplosion>();
    }
}
