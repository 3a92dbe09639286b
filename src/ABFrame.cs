/*
 * Represents one comic panel: on Awake it collects the ABObject children below it, and when the
 * controller adds it, it registers all their events. Once its timeline is done, it hands over to
 * NextFrame, or starts the comic's ending if there is none.
 */
using UnityEngine;

public class ABFrame : MonoBehaviour {

    //Serialized
    [SerializeField] public ABObject[] FrameObjects;
    [SerializeField] private ABFrame NextFrame;

    //PRIVATE
    private Anchor anchorScript;

	// Use this for initialization
	void Awake () 
    {
        FrameObjects = GetComponentsInChildren<ABObject>();
        anchorScript = GetComponent<Anchor>();
	}
	
	void Start () 
    {
	
	}

    public void CallNextFrame()
    {
        Destroy(anchorScript);

        Debug.Log("Frame is Calling Next Frame!");

        if (NextFrame != null)
        {
            // Activating the next frame first runs its Awake if it has not run yet, which fills
            // FrameObjects before AddFrame registers its events.
            NextFrame.gameObject.SetActive(true);
            ABController.Instance.AddFrame(NextFrame);
        }
        else
        {
            ABController.Instance.PrepareComicEnd();
        }
    }

    public void RegisterEvents()
    {
        // Clearing EventIsSettingUp at the end is what lets RunEvents proceed after
        // OnCutsceneReady raised it.
        ABController.Instance.EventIsSettingUp = true;
        for (int i = 0; i < FrameObjects.Length; i++)
        {
            FrameObjects[i].RegisterEvents();
        }
        ABController.Instance.EventIsSettingUp = false;
    }
}
