/*
 * Fits a GameObject's scale and position to the current screen and the main orthographic camera,
 * recomputing both in Awake, Start and every Update. Scale compares the screen with a 768 by 1024
 * portrait base, using the method in preferedScaleMethod, and multiplies by scaleAnchor. Position
 * maps each 0–1 anchor onto the camera's visible extent plus an offset. Both steps read the same
 * axis flags.
 */
using UnityEngine;

public class Anchor : MonoBehaviour {

	static float baseWidth = 768;
	static float baseHeight = 1024;
	/// <summary>
	/// Base height over width, 1024/768 ≈ 1.333, compared against the live
	/// Screen.height/Screen.width ratio.
	/// </summary>
	static float baseRatio = 1 / 0.75f;
	//ratio = height / width

	public bool runOnlyOnce;
	public bool anchorPosition;

	[SerializeField]
	[Range(0,1)]
	public float xAnchor =0.5f;
	[SerializeField]
	public float xOffset;
	
	[SerializeField]
	[Range(0,1)]
	public float yAnchor =0.5f;
	[SerializeField]
	public float yOffset;
	
	[SerializeField]
	[Range(0,1)]
	public float zAnchor =0.5f;
	[SerializeField]
	public float zOffset;

	[SerializeField]
	public bool addCameraOffset;
	
	[SerializeField]
	public bool anchorXAxis;
	[SerializeField]
	public bool anchorYAxis;
	[SerializeField]
	public bool anchorZAxis;

	public enum scaleAnchorPreference {
		SCREEN_PROPORTION,
		CONSTANT_WIDTH,
		CONSTANT_HEIGHT,
		SMALLEST_SCALE,
		LARGEST_SCALE,
	}

	[SerializeField]
	public bool anchorScale;
	
	[SerializeField]
	public float scaleAnchor = 1;
	
	[SerializeField]
	public scaleAnchorPreference preferedScaleMethod;
	
	
	Transform mTransform;
	
	void Awake () {
		mTransform = transform;
		
		UpdatePosition();
	}
	
	void Start () {
		UpdatePosition();
	}
	
	/// <summary>
	/// Running every frame lets the layout follow resolution or orientation changes.
	/// </summary>
	void Update () {
		
		UpdatePosition();
	}
	
	void UpdatePosition(){
		
		float ratio = (float)Screen.height/(float)Screen.width;
		float scaleRatio = ratio;
		
		
		if(anchorScale){

			Vector3 localScale = new Vector3(1, 1, 1);

			// Shrinks scale on screens taller than the base: a 1080×2160 screen has ratio 2,
			// giving 1.333/2 ≈ 0.667.
			float screenProportionRatio = baseRatio / ratio;

			float screenHeightRatio = (Screen.height / baseHeight) ;

			float screenWidthRatio = (Screen.width / baseWidth);

            float smallestRatio = (screenHeightRatio < screenWidthRatio) ? screenHeightRatio : screenWidthRatio;
            float biggestRatio = (screenHeightRatio < screenWidthRatio) ? screenWidthRatio : screenHeightRatio;


            // Screens wider than the base (ratio below 1.333) are set to 1, so SCREEN_PROPORTION
            // never enlarges.
            if (baseRatio > ratio ) {
                screenProportionRatio = 1;
            }


            switch(preferedScaleMethod){
				case scaleAnchorPreference.SCREEN_PROPORTION:
					scaleRatio = screenProportionRatio;
					break;
				case scaleAnchorPreference.CONSTANT_WIDTH:
					scaleRatio = screenWidthRatio;
					break;
				case scaleAnchorPreference.CONSTANT_HEIGHT:
					scaleRatio = screenHeightRatio;
					break;
				case scaleAnchorPreference.SMALLEST_SCALE:
					scaleRatio = smallestRatio;
					break;
				case scaleAnchorPreference.LARGEST_SCALE:
					scaleRatio = biggestRatio;
					break;
			}

			// When scaling with no axis chosen, all three flags are switched on and stay on, which
			// also makes the position step below move every axis.
			if(anchorScale && !anchorXAxis && !anchorYAxis && !anchorZAxis){
				anchorXAxis = true;
				anchorYAxis = true;
				anchorZAxis = true;
			}


			if(anchorXAxis){
				localScale.x = scaleAnchor * scaleRatio;
			}else{
				localScale.x = transform.localScale.x;
			}
			if(anchorYAxis){
				localScale.y = scaleAnchor * scaleRatio;
			}else{
				localScale.y = transform.localScale.y;
			}
			if(anchorZAxis){
				localScale.z = scaleAnchor * scaleRatio;
			}else{
				localScale.z = transform.localScale.z;
			}
			
			transform.localScale = localScale;
		}
		
		if(anchorPosition){
			
			Vector3 position = transform.position;
			float centerX = 0;
			float centerY = 0;
			float centerZ = 0;
			if(addCameraOffset){
				centerX = Camera.main.transform.localPosition.x;
				centerY = Camera.main.transform.localPosition.y;
				centerZ = Camera.main.transform.localPosition.z;
			}
			
			if(anchorXAxis){
				// (-1 + anchor*2) maps 0..1 onto -1..1. orthographicSize is half the visible
				// height, and dividing by height/width gives half the visible width. With size 5
				// and ratio 2, xAnchor 1 puts x at 2.5 plus the offsets. Axes left unanchored keep
				// their current position.
				position.x = centerX + xOffset + (-1 + xAnchor * 2) * Camera.main.orthographicSize / ratio;
			}
			if(anchorYAxis){
				position.y = centerY + yOffset + (-1 + yAnchor * 2) * Camera.main.orthographicSize;
			}
			if(anchorZAxis){
				// z uses the same half-width extent as x.
				position.z = centerZ + zOffset + (-1 + zAnchor * 2) * Camera.main.orthographicSize / ratio;
			}
			
			transform.position = position;
			
		}
		
		// Destroy(this) removes only this component and leaves the object where this pass placed
		// it; outside play mode the component is kept.
		if(runOnlyOnce && Application.isPlaying){
			Destroy(this);
		}
		
	}
}
