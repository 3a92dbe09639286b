using UnityEngine;

public class GodMode : MonoBehaviour {

    // Use this for initialization
    void Awake () 
    {
        // Logged as an error so it stands out whenever this component loads.
        Debug.LogError("Dont forget to delete godmode to ship the game.");
    }

}
