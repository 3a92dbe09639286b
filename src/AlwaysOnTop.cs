/*
 * Whenever the main camera's position has changed, sets this object's y to the screen height
 * divided by a third of the screen width, minus the collider's half-height; for example, a 1920 by
 * 1080 screen gives 1080 / 640 = 1.6875 minus the extents.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class AlwaysOnTop : MonoBehaviour 
{
	Vector3 cameraPos;

	void Start()
	{
		UpdatePosition();
	}

	void Update() {
		UpdatePosition();
	}

	private void UpdatePosition()
	{
		if (cameraPos == Camera.main.transform.position) {
			return;
		}
		Vector3 pos = transform.position;
		float thirdOfWidth = Screen.width/3f;
		pos.y = Screen.height/thirdOfWidth - this.GetComponent<Collider2D>().bounds.extents.y;
		transform.position = pos;
		cameraPos = Camera.main.transform.position;
	}
	
}
