using UnityEngine;

public class WriteSpriteLayer : MonoBehaviour {

	 public bool Custom;
	 public GameObject inFrontOf;
	
	// Use this for initialization
	void Start () {
	     if(!Custom){
	         // Needs a parent with a Renderer; the ID plus one is used as a new sorting layer ID.
	         GetComponent<Renderer>().sortingLayerID = transform.parent.GetComponent<Renderer>().sortingLayerID + 1;
	     }
	     if (Custom) {
	         // inFrontOf must be set with a Renderer when Custom is on.
	         GetComponent<Renderer>().sortingLayerID = inFrontOf.GetComponent<Renderer>().sortingLayerID + 1;
	     }
	}
}
