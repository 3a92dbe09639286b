/*
 * Gathers the ABEvent components on this object and its active children once in Awake, and
 * registers each with the controller when its frame asks.
 */
using UnityEngine;

public class ABObject : MonoBehaviour {

    //PRIVATE
    ABEvent[] ObjectEvents;

	// Use this for initialization
	void Awake () 
    {
        ObjectEvents = GetComponentsInChildren<ABEvent>();
	}

    public void RegisterEvents()
    {
        for (int i = 0; i < ObjectEvents.Length; i++)
        {
            ObjectEvents[i].RegisterEvent();
        }
    }

}
