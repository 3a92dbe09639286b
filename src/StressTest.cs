using UnityEngine;

public class StressTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Runs every frame: one life and two collectibles per frame, plus more at two or three
        // touches.
        LevelManager.Instance.AddLives(1);
        CollectibleManager.FluffyCollected();
        CollectibleManager.SmudgeCollected();

        if(Input.touchCount == 2)
        {
            CollectibleManager.JeremiahCollected();
        }

        if(Input.touchCount == 3)
        {
            CollectibleManager.MaggyCollected();
        }
	}
}
