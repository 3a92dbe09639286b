using UnityEngine;

/// <summary>
/// Removes its own object about half a second after it becomes active.
/// </summary>
public class PofEffect : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        // Uses scaled time, so the effect lingers longer while the game is slowed or paused.
        time += Time.deltaTime;
        if (time > 0.5f)
        {
            Destroy(gameObject);
        }
    }

    private float time;
}
