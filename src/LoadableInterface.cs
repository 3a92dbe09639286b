/*
 * Slides and fades a panel between InvisiblePosition and VisiblePosition around scene loads. Start
 * places it hidden and arms PrepareForExitScene. Before a scene exits, the panel slides and fades
 * into view, then arms PrepareForEnterScene on AfterEnteringScene. That handler reverses the
 * motion and re-arms the exit handler, so the two coroutines alternate across loads. An inactive
 * object is destroyed when either handler fires.
 */
using UnityEngine;
using System.Collections;

public class LoadableInterface : LoadableObject {
	#region Inspector: Variables
	[SerializeField,Range(0.0f, 1.0f)]
	public float FadeFromAlpha = 0f;

	[SerializeField]
	public AudioSource StartAudio;
	
	[SerializeField]
	public AudioSource EndAudio;

	[SerializeField]
	public Vector3 VisiblePosition = Vector3.zero;

	[SerializeField]
	public Vector3 InvisiblePosition = Vector3.zero;

	[SerializeField]
	public bool FadeIn = true;
	
	[SerializeField]
	public bool FadeOut = true;
	
	[SerializeField]
	public bool shiftIn = true;

	[SerializeField]
	public bool shiftOut = true;
	
	[SerializeField]
	public float FadeTime = 1f;
	
	[SerializeField,Range(0,1)]
	public float FadeToAlpha = 1f;
	
	[SerializeField]
	public float ShiftTime = 1f;


	#endregion
	#region Mono: Methnods/
	/// <summary>
	/// Both overrides are empty, so nothing runs here; setup happens in Start.
	/// </summary>
	protected override void Awake ()
	{

	}

	protected override void Start()
	{
		GetComponents ();
		transform.localPosition = InvisiblePosition;
		originalObjectColor = GetObjectColor ();
		LoadingManager.BeforeExitingScene += PrepareForExitScene;
	}

	protected override void Update()
	{

	}

	#endregion
	#region Methods
	private void PrepareForEnterScene ()
	{
		if (gameObject != null && gameObject.activeSelf)
		{
			StartCoroutine (SceneStartMovement ());
		}
		else
		{
			Destroy (gameObject);
		}
	}

	void PrepareForExitScene ()
	{
		if (gameObject != null && gameObject.activeSelf)
		{
			StartCoroutine (SceneExitMovement ());
		}
		else
		{
			Destroy (gameObject);
		}
	}


	IEnumerator SceneExitMovement()
	{
		Color  objectColor = GetObjectColor ();
		float timer = 0f;
		if (EndAudio != null)
		{
			EndAudio.Play ();
		}
		
		if (StartDelay > 0)
		{
			timer = 0f;
			while (timer < StartDelay)
			{
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		
		// With shiftIn and FadeIn both off, the panel neither moves nor snaps, and only the
		// handlers are swapped.
		if (shiftIn || FadeIn)
		{
			bool shiftComplete = false;
			bool fadeComplete = false;
			timer = 0f;
			// Shift and fade share one loop with separate completion flags, and the loop ends once
			// each is done or disabled. For example, with ShiftTime 1 and FadeTime 0.5 the alpha
			// stops after half a second while the move continues.
			while (!shiftComplete || !fadeComplete)
			{
				if(!shiftIn)
					shiftComplete = true;

				if(!FadeIn)
					fadeComplete = true;

				if(!shiftComplete)
				{
					if(timer >= ShiftTime)
					{
						shiftComplete = true;
					}
					else
					{
						float xVal = (float)AuthenticMotion.Ease (timer, InvisiblePosition.x, VisiblePosition.x - InvisiblePosition.x, ShiftTime, MovementEase);
						float yVal = (float)AuthenticMotion.Ease (timer, InvisiblePosition.y, VisiblePosition.y - InvisiblePosition.y, ShiftTime, MovementEase);
						float zVal = (float)AuthenticMotion.Ease (timer, InvisiblePosition.z, VisiblePosition.z - InvisiblePosition.z, ShiftTime, MovementEase);
						transform.localPosition = new Vector3 (xVal, yVal, zVal);
					}
				}

				if(!fadeComplete)
				{
					if(timer >= FadeTime)
					{
						fadeComplete = true;
					}
					else
					{
						// The fade goes from FadeFromAlpha to FadeToAlpha; the saved colour is not used.
						Color newObjColor = Color.Lerp(Color.clear, Color.white, Mathf.Lerp(FadeFromAlpha, FadeToAlpha, timer / FadeTime));
						// Color.Lerp(clear, white, a) yields (a, a, a, a), so RGB scales with
						// alpha; a = 0.5 gives mid-grey at half opacity.
						SetObjectColor(newObjColor);
					}
				}
			
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
			// Snaps to the end state, since the loop sets values only for times below each
			// duration.
			SetObjectColor (FadeIn ? Color.Lerp(Color.clear, Color.white, FadeToAlpha) : Color.white);
			transform.localPosition = VisiblePosition;
		}

		LoadingManager.BeforeExitingScene -= PrepareForExitScene;
		// Swaps from the exit handler to the entry handler so the next scene entry reverses this
		// motion.
		LoadingManager.AfterEnteringScene += PrepareForEnterScene;
	}

	IEnumerator SceneStartMovement()
	{
		Color objectColor = GetObjectColor ();
		float timer = 0f;
		if (StartAudio != null)
		{
			StartAudio.Play ();
		}

		if (StartDelay > 0)
		{
			timer = 0f;
			while (timer < StartDelay)
			{
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
		}
		
		// Reverses SceneExitMovement, from Visible to Invisible and from FadeToAlpha to
		// FadeFromAlpha, gated by shiftOut and FadeOut.
		if (shiftOut || FadeOut)
		{
			bool shiftComplete = false;
			bool fadeComplete = false;
			timer = 0f;
			while (!shiftComplete || !fadeComplete)
			{
				if(!shiftOut)
					shiftComplete = true;
				
				if(!FadeOut)
					fadeComplete = true;
				
				if(!shiftComplete)
				{
					if(timer >= ShiftTime)
					{
						shiftComplete = true;
					}
					else
					{
						float xVal = (float)AuthenticMotion.Ease (timer, VisiblePosition.x, InvisiblePosition.x - VisiblePosition.x, ShiftTime, MovementEase);
						float yVal = (float)AuthenticMotion.Ease (timer, VisiblePosition.y, InvisiblePosition.y - VisiblePosition.y, ShiftTime, MovementEase);
						float zVal = (float)AuthenticMotion.Ease (timer, VisiblePosition.z, InvisiblePosition.z - VisiblePosition.z, ShiftTime, MovementEase);
						transform.localPosition = new Vector3 (xVal, yVal, zVal);
					}
				}
				
				if(!fadeComplete)
				{
					if(timer >= FadeTime)
					{
						fadeComplete = true;
					}
					else
					{
						Color newObjColor = Color.Lerp(Color.clear, Color.white, Mathf.Lerp(FadeToAlpha, FadeFromAlpha, timer / FadeTime));
						SetObjectColor(newObjColor);
					}
				}
				
				timer += Time.unscaledDeltaTime;
				yield return null;
			}
			// A faded panel stays faded out; one that only shifts is hidden at InvisiblePosition.
			SetObjectColor (FadeOut ? Color.Lerp(Color.clear, Color.white, FadeFromAlpha) : Color.white);
			transform.localPosition = InvisiblePosition;
		}
		
		LoadingManager.AfterEnteringScene -= PrepareForEnterScene;
		LoadingManager.BeforeExitingScene += PrepareForExitScene;
	}
	#endregion

	#region Event: Methods

	/// <summary>
	/// Removes both handlers whichever is armed; removing an unsubscribed delegate leaves the event
	/// unchanged.
	/// </summary>
	void OnDestroy ()
	{
		LoadingManager.BeforeExitingScene -= PrepareForExitScene;
		LoadingManager.AfterEnteringScene -= PrepareForEnterScene;
	}
	#endregion

	#region Co-Routines

	#endregion
}
