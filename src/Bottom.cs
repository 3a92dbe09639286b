using UnityEngine;

public class Bottom : UnityEngine.MonoBehaviour {
	[HideInInspector]
	int BALL_LAYER;
	// Use this for initialization
	void Start () {
		BALL_LAYER = LayerMask.NameToLayer("Ball");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only contacts from objects on the Ball layer pass this check.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll) {
		int layer = coll.collider.gameObject.layer;
		if(BALL_LAYER == layer){
		}
	}
}
