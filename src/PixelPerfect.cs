/*
 * Scales the sprite once at start from the screen width, then hands this component to SmartPrefs
 * every frame.
 */
using UnityEngine;


[ExecuteInEditMode]
[RequireComponent (typeof(SpriteRenderer))]
public class PixelPerfect:MonoBehaviour {

	Vector2 size;
	Sprite sprite;
	public float k = 1;
	public float displayWidthInUnits = 3;
	public int spritePixelPerUnit = 100;
	void Start () {
		MakePixelPerfect ();
	}
	void MakePixelPerfect(){
		int screenWidth = Screen.width;

		float ratio = screenWidth / this.displayWidthInUnits;



		// Example: a 1200-pixel screen over 3 units gives 400 pixels per unit, so the scale is 100
		// / 400 = 0.25.
		var scale = spritePixelPerUnit / ratio;

		var scale_vec = this.transform.localScale;
		scale_vec.x = scale;
		scale_vec.y = scale;

		this.transform.localScale = scale_vec;
	}
	// Update is called once per frame
	void Update () {
		SmartPrefs.SetStruct<PixelPerfect> ("pp", this);
	}

}
