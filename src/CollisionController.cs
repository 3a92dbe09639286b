/*
 * Switches the layer of bodies inside this trigger by vertical direction: a Rigidbody2D moving
 * upward gets upwardLayer, others get downwardLayer, and entering or leaving also sets
 * downwardLayer. Start converts each LayerMask to the index of its lowest set bit, so only that
 * layer is used.
 */
using UnityEngine;

public class CollisionController : MonoBehaviour {
	[SerializeField]
	private Player player;
	public LayerMask downwardLayerMask;
	public LayerMask upwardLayerMask;
	
	private int downwardLayer;
	private int upwardLayer;
	
	// Use this for initialization
	void Start () {
		for (int i=0; (i < 32); i++) {
			if((((int)downwardLayerMask) & (1 << i)) > 0){
				downwardLayer = i;
				break;
			}
		}
		for (int i=0; (i < 32); i++) {
			if((((int)upwardLayerMask) & (1 << i)) > 0){
				upwardLayer = i;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D col){
		col.gameObject.layer = downwardLayer;
	}
	
	void OnTriggerExit2D(Collider2D col){
		col.gameObject.layer = downwardLayer;
	}
	
	void OnTriggerStay2D(Collider2D col){
		GameObject go = col.gameObject;
		if(go.GetComponent<Rigidbody2D>() != null){
			int layer = downwardLayer;
			if(go.GetComponent<Rigidbody2D>().velocity.y > 0){
				layer = upwardLayer;
			}
			go.layer = layer;
		}
	}
}
