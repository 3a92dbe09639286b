using UnityEngine;

/// <summary>
/// Holds two endpoint transforms and has no behaviour of its own.
/// </summary>
public class MovingObject : ActivatableObject
{

    [SerializeField]
    Transform Position01;
    [SerializeField]
    Transform Position02;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
