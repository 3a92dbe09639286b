using UnityEngine;


/// <summary>
/// Fixed size for the menu when run on a higher resolution screen, so the menu items stay together.
/// </summary>
public class FixedSize : MonoBehaviour 
{

	public float sizeStored;
	private float positionX;
	private float positionY;
	// Use this for initialization
	void Start () 
	{
		// The camera size at start is the reference, so all later sizes are relative to it.
		sizeStored = Camera.main.orthographicSize;
		positionX = transform.position.x;
		positionY = transform.position.y;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Doubling orthographic size gives ratio 2, doubling position and scale so the object
		// keeps its screen place and size.
		float ratio = Camera.main.orthographicSize/ sizeStored;

		transform.position = new Vector3(positionX * ratio , positionY*ratio);
		// z scale is forced to 0 and z position to 0, which is fine only for flat sprites.
		transform.localScale = new Vector3(ratio , ratio ,0);

	}
}
