using UnityEngine;

public class WriteSpriteLayer : MonoBehaviour {

	 public bool Custom;
	 public GameObject inFrontOf;
	
	// Use this for initialization
	void Start () {
	     if(!Custom){
	         // Needs a parent with a Renderer; drawn on the parent's sorting layer, one order in front
	         // of it (layer IDs are identifiers, not an order).
	         GetComponent<Renderer>().sortingLayerID = transform.parent.GetComponent<Renderer>().sortingLayerID;
	         GetComponent<Renderer>().sortingOrder = transform.parent.GetComponent<Renderer>().sortingOrder + 1;
	     }
	     if (Custom) {
	         // inFrontOf must be set with a Renderer when Custom is on.
	         GetComponent<Renderer>().sortingLayerID = inFrontOf.GetComponent<Renderer>().sortingLayerID;
	         GetComponent<Renderer>().sortingOrder = inFrontOf.GetComponent<Renderer>().sortingOrder + 1;
	     }
	}
}
