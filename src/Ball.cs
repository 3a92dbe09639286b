/*
 * Keeps every ball's Rigidbody2D within speed limits that depend on its height, and tracks each
 * ball in one of two static sets: balls for those in play and ballPool for those retired.
 * Collisions raise speeds that are below their minimums, and FixedUpdate caps overspeed. A ball
 * predicted to sink below sinkHeight goes through Fall, which pools it; for the last ball it also
 * takes a life and hands Player a new ball. Pooled balls are deactivated once their trail is
 * hidden, and GetFromPool reuses them before instantiating the prefab. Static helpers pick balls
 * by height or speed for duplication and the explosive power-up.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ball : UnityEngine.MonoBehaviour {
	[SerializeField]
	public AudioSource[] kickSounds;
	[SerializeField]
	public AudioSource[] brickSounds;
	[SerializeField]
	public AudioSource[] wallSounds;
	[SerializeField]
	public ShadowBall shadow;
	[HideInInspector]
	Vector2 oldSpeed;
	/// <summary>
	/// Layer indices resolved by name in Start; OnCollisionEnter2D compares the other object's
	/// layer with FRAME_LAYER to choose the wall sound.
	/// </summary>
	private int PLAYER_LAYER;
	private int FRAME_LAYER;
	[SerializeField]
	Transform spawnReference;
	Vector3 spawnPoint;
	Explosive explosive;
	public LayerMask brickLayer;
	[Range(0f, 0.4f)]
	public float sinkHeight;
	public bool immortal;
	/// <summary>
	/// FixedUpdate reads only y and height: below y, vertical speed gets the fixed up/down caps;
	/// above it, the cap grows with height. x and width only shape the gizmo lines.
	/// </summary>
	public Rect dampenArea = new Rect(0f, 3, 3, 1);
	BallTrailRenderer trail;
	
	#region INSPECTOR
	/// <summary>
	/// Multiplier for the corrective forces in OnHit and ClampSpeed; FixedUpdate triples it while
	/// the ball falls below dampenArea.y.
	/// </summary>
	[SerializeField, Range(0f, 10f)]
	float _speedDamping = 1f;
	#region POOL
	
	//Pool Size
	[SerializeField]
	private int m_maxPoolSize = 10;
	
	//Velocity clamping
	[SerializeField]
	private float minVSpeed = 10f;
	[SerializeField]
	private float maxVSpeedUpward = 80f;
	[SerializeField]
	private float maxVSpeedDownward = 40f;
	[SerializeField]
	private float minHSpeed = 10f;
	[SerializeField]
	private float maxHSpeed = 80f;

	[SerializeField]
	private float forceStep = 0.30F;
	[SerializeField]
	private float FORCE_ACC_START = 1f;
	
	/// <summary>
	/// Size of the shared balls set, counting every ball in play across all instances;
	/// DuplicateBall stops when it reaches MaxBalls.
	/// </summary>
	public static int Count{
		get{
			return balls.Count;
		}
	}
	public int MaxBalls{
		get{
			return m_maxPoolSize;
		}
	}
	
	#endregion
	#region DEBUG
	bool _debugGui;
	#endregion
	#endregion
	
	#region PRIVATE_VARIABLES
	/// <summary>
	/// Set by OnHit and cleared at the end of FixedUpdate, so it stays true from a collision until
	/// the end of the next physics step.
	/// </summary>
	private bool beingHit;
	Vector2 lastSpeed;
	float radius;
	public static int PHYSICS_LAYER;

	int collisionContactIndex;
	Vector2 collisionPosition;
	#endregion
	
	/// <summary>
	/// A ball belongs to at most one of these sets; OnEnable, OnDisable, SendToPool and GetFromPool
	/// move it between them.
	/// </summary>
	private static HashSet<Ball> balls = new HashSet<Ball>();
	private static HashSet<Ball> ballPool = new HashSet<Ball>();

	#region LIFE_CYCLE
	void Awake () 
	{
		PHYSICS_LAYER = LayerMask.NameToLayer ("Ball");
		explosive = GetComponentInChildren<Explosive>();
		trail = GetComponentInChildren<BallTrailRenderer>();
		// A new instance counts as in play straight away.
		balls.Add(this);
		
		CircleCollider2D circle =GetComponent<CircleCollider2D>();
		if(circle != null){
			float radian = circle.radius;
			Vector3 point = transform.TransformDirection(radian, 0f, 0f);
			radius = circle.radius;
		}
	}

	private void Start(){
		PLAYER_LAYER = LayerMask.NameToLayer("Player");
		FRAME_LAYER = LayerMask.NameToLayer("Frame");
		spawnPoint = spawnReference.position;
		// OnDestroy unsubscribes, so destroyed balls no longer receive the event.
		LevelManager.Instance.GameEnded += OnGameEnd;
		CancelPowerUps();
	}

	private void OnGameEnd(bool hasWon){
		// Only active balls explode; inactive pooled balls are left as they are.
		if(gameObject.activeInHierarchy){
			GameObject go = (GameObject) GameObject.Instantiate(Resources.Load("BRICK_EXPLOSION"));
			go.transform.position = transform.position;
			go.transform.parent = transform.parent;
			go.GetComponent<BrickExplosion>().ExposionTarget = gameObject;
			GameObject.Destroy(gameObject);
		}
	}
	void OnDestroy()
	{
		LevelManager.Instance.GameEnded -= OnGameEnd;
		if(ballPool.Contains(this)){
			ballPool.Remove(this);
		}
		else{
			balls.Remove(this);
		}
	}

	void OnEnable(){
		// Reactivating a pooled ball puts it back in play, and the collider that SendToPool
		// switched off is turned back on.
		if(ballPool.Contains(this)){
			ballPool.Remove(this);
			balls.Add(this);
		}
		GetComponent<Collider2D>().enabled =true;
	}

	void OnDisable(){
		// Deactivating a ball in play retires it to the pool; a ball already pooled is not moved.
		if(balls.Contains(this)){
			balls.Remove(this);
			ballPool.Add(this);
		}
	}
	#endregion
	#region DEBUGGING
	public static void DebugGUI(){
	}
	#endregion
	#region PHYSIC_UPDATE
	void FixedUpdate () {
		// Pooled balls keep moving until their trail is hidden, then deactivate; none of the
		// height logic applies to them.
		if(ballPool.Contains(this)){
			if(!IsVisible()){
				gameObject.SetActive(false);
			}
			return;
		}
		//Sink border collision
		float predictedHeight = radius * 1.1f + GetComponent<Rigidbody2D>().velocity.y*Time.fixedDeltaTime + transform.position.y;

		float? maxVSpeed = null;
		float damping = _speedDamping;
		// With sinkHeight 0.2, a prediction of 0.1 makes a normal ball fall, while an immortal
		// ball falls only once the prediction is below -0.2.
		if(predictedHeight < sinkHeight){
			if(!immortal || predictedHeight < -sinkHeight){
				Fall ();
			}
		}
		else if(predictedHeight + GetComponent<Rigidbody2D>().velocity.y * 0.1f  <  sinkHeight){
			if(balls.Count == 1){
				Saviour saviour = Saviour.Instance;
				if(!LevelManager.Instance.IsGameFinished && saviour.Save(this)){
					
				}
			}
		}
		else if(predictedHeight < dampenArea.y){
			if(GetComponent<Rigidbody2D>().velocity.y > 0){
				maxVSpeed = maxVSpeedUpward;
			}
			else{
				maxVSpeed = maxVSpeedDownward;
				damping *= 3f;
			}
		}
		else{
			// With the default rect (y 3, height 1), a prediction of 3.5 gives 0.5 and a cap of 80
			// * 0.5 = 40. At 4.5 the value is 1.5, so there is no cap and a unit downward force is
			// applied instead.
			float normalizedHigth = (predictedHeight - dampenArea.y) / dampenArea.height;
			if(normalizedHigth < 1.5f){
				maxVSpeed = 1f * maxVSpeedUpward*normalizedHigth;
			}
			else{
				GetComponent<Rigidbody2D>().AddForce(-Vector2.up);
			}
		}
		// The horizontal limit is always maxHSpeed; no clamp runs in the bands with no vertical
		// cap.
		if(maxVSpeed != null){
			ClampSpeed(GetComponent<Rigidbody2D>(), maxHSpeed, (float)maxVSpeed, damping);
		}
		beingHit = false;
	}
	
	/// <summary>
	/// Draws the sinkHeight line in the current gizmo colour, the top of dampenArea in red and its
	/// bottom in green.
	/// </summary>
	void OnDrawGizmosSelected(){
		float extraWidth = 1f;
		Vector3 a;
		Vector3 b;
		a = new Vector3(-extraWidth, sinkHeight);
		b = new Vector3(3f + extraWidth, sinkHeight);
		Gizmos.DrawLine(a,b);
		Gizmos.color = Color.red;
		a = new Vector3(dampenArea.x - extraWidth, dampenArea.max.y);
		b = new Vector3(dampenArea.max.x + extraWidth, dampenArea.max.y);
		Gizmos.DrawLine(a,b);
		Gizmos.color = Color.green;
		a = new Vector3(dampenArea.x - extraWidth, dampenArea.y);
		b = new Vector3(dampenArea.max.x + extraWidth, dampenArea.y);
		Gizmos.DrawLine(a,b);
	}
	#endregion
	#region COLISSION
	/// <summary>
	/// Each axis below its minimum is pushed along its motion by the shortfall times damping: |vx|
	/// 4 against 10 gives a force of 6, or -6 when the ball moves left.
	/// </summary>
	private void OnHit(){
		beingHit = true;
		Vector2 speed = GetComponent<Rigidbody2D>().velocity;
		float absVSpeed = Mathf.Abs(speed.y);
		float absHSpeed = Mathf.Abs(speed.x);
		float damping = _speedDamping;

		Vector2 force = Vector2.zero;
		if(absHSpeed < minHSpeed){
			force.x = minHSpeed - absHSpeed;
			if(speed.x < 0){
				force.x *= -1;
			}
		}
		if(absVSpeed < minVSpeed){
			force.y = minVSpeed - absVSpeed;
			if(speed.y < 0f){
				force.y *= -1;
			}
		}

		GetComponent<Rigidbody2D>().AddForce(force*damping);
	}
	
	private void OnBrickHit(){
		explosive.OnHit(1);
	}

	/// <summary>
	/// Soft clamp: the force opposes the motion and grows with the square of the excess. An upward
	/// |vy| of 50 against yMax 40 gives -100 * damping, so the speed settles over several steps.
	/// </summary>
	private void ClampSpeed(Rigidbody2D body, float xMax, float yMax, float damping){
		Vector2 speed = body.velocity;
		float absVSpeed = Mathf.Abs(speed.y);
		float absHSpeed = Mathf.Abs(speed.x);

		Vector2 overspeed = Vector2.zero;
		
		if(absHSpeed > xMax){
			overspeed.x = absHSpeed - xMax;
			overspeed.x *= overspeed.x;
			if(speed.x > 0){
				overspeed.x *= -1;
			}
		}
		
		if(absVSpeed > yMax){
			overspeed.y = absVSpeed - yMax;
			overspeed.y *= overspeed.y;
			if(speed.y > 0){
				overspeed.y *= -1;
			}
		}
		Debug.DrawRay(body.transform.position, overspeed.normalized, Color.black);
		Debug.DrawRay(body.transform.position, overspeed, Color.white);
		body.AddForce(overspeed*damping);
		lastSpeed = speed;
	}

	private void SafeAddForce(Vector2 force, int delay = 1){
		StartCoroutine(AddForceAfterFixedFrames(force, delay));
	}

	/// <summary>
	/// The pre-decrement waits frameCount fixed steps: a delay of 1 yields once before the force is
	/// added.
	/// </summary>
	private IEnumerator AddForceAfterFixedFrames(Vector2 force, int frameCount){
		while(--frameCount >= 0){
			yield return new WaitForFixedUpdate ();
		}
		GetComponent<Rigidbody2D> ().AddForce (force);
	}

	/// <summary>
	/// Every collision tops up slow axes via OnHit; only hits on the frame layer play the first
	/// wall sound.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision){
		int layer = collision.gameObject.layer;
		OnHit();
		if(FRAME_LAYER == layer){
			wallSounds[0].Play();
		}
	}

	
	#endregion
	#region LOSING_BALLS
	/// <summary>
	/// The shadow is hidden in both branches. If other balls remain this one is just pooled; the
	/// last ball also costs a life, unless the game has finished, and triggers a respawn.
	/// </summary>
	public void Fall(){
		shadow.gameObject.SetActive(false);
		if(balls.Count > 1){
			SendToPool(this);
		}
		else{
			SendToPool(this);
			if(!LevelManager.Instance.IsGameFinished){
				LevelManager.Instance.AddLives(-1);
			}
			Respawn();
		}
	}
	
	public static void SendToPool(Ball ball) {
		balls.Remove(ball);
		ballPool.Add(ball);
		// With its collider off, the pooled ball passes through everything until FixedUpdate
		// deactivates it.
		ball.GetComponent<Collider2D>().enabled = false;
	}

	/// <summary>
	/// Reuses the first pooled ball whose trail is hidden, else instantiates the prefab. A pooled
	/// ball may still be active (FixedUpdate has not deactivated it yet), so SetActive would not
	/// run OnEnable; the ball is taken out of ballPool here.
	/// </summary>
	public static GameObject GetFromPool()
	{
		Ball ball = null;
		// Iterates over a snapshot array of the pool.
		Ball[] pool = ballPool.ToArray();
		for(int i = 0; i < pool.Length; i++){
			if(!pool[i].IsVisible()){
				ball = pool[i];
				break;
			}
		}

		
		// Used when every pooled ball is still visible or the pool is empty.
		if(ball == null){
			ball = CreateNewBall();
		}
		ballPool.Remove(ball);
		balls.Add(ball);
		ball.GetComponent<Collider2D>().enabled = true;
		ball.gameObject.SetActive(true);
		ball.shadow.gameObject.SetActive(true);
		return ball.gameObject;
	} 

	private static Ball CreateNewBall(){
		GameObject go = (GameObject) GameObject.Instantiate(Resources.Load("Prefabs/Ball", typeof(GameObject)));
		return go.GetComponent<Ball>();
	}

	bool IsVisible(){
		return trail.IsVisible();
	}

	void Respawn()
	{
		// No replacement ball is handed out once the game has finished.
		if(LevelManager.Instance.IsGameFinished){
			return;
		}
		GC.Collect();
		Player.Instance.GetNewBall(GetFromPool());
	}
	#endregion
	#region SPECIAL_BALL
	public bool IsSpecial(){
		// An enabled Explosive component is what marks a ball as special.
		return explosive.enabled;
	}

	public void CancelPowerUps(){
		explosive.enabled = false;
	}

	public static void CancelAllPowerUps(){
		foreach(Ball b in balls){
			b.CancelPowerUps();
		}
	}
	#endregion
	#region DUPLICATE_BALLS
	public static void DuplicateBall(Ball referenceBall = null)
	{
		// With no argument, the highest ball in play is duplicated.
		referenceBall = referenceBall ?? GetHighestHeightBall();
		if(referenceBall == null){
			Debug.LogError("[Ball] ERROR, coud not get a ball to duplicate.");
			return;
		}
		if(Count >= referenceBall.MaxBalls){
			return;
		}
		Vector3 speed = referenceBall.GetComponent<Rigidbody2D>().velocity;
		GameObject go = GetFromPool ();
		go.transform.position = referenceBall.transform.position;
		// Velocity (5, -10) becomes (5, 11.5) for the reference ball and (-5, 11.5) for the copy:
		// both go upward, mirrored horizontally.
		speed.y = Mathf.Abs(speed.y) * 1.15f;
		referenceBall.GetComponent<Rigidbody2D>().velocity = speed;
		speed.x = -speed.x;
		
		go.GetComponent<Rigidbody2D> ().velocity = speed;
	}

	/// <summary>
	/// Returns null when no ball is in play; on equal heights the first one in set order is kept.
	/// </summary>
	public static Ball GetLowestHeightBall(){
		Ball ball = null;
		float minHeight = float.MaxValue;

		Ball[] inPlay = balls.ToArray();
		for (int i = 0; i < inPlay.Length; i++){
			if (inPlay[i].transform.position.y < minHeight){
				ball = inPlay[i];
				minHeight = inPlay[i].transform.position.y;
			}
		}

		return ball;
	}

	public static Ball GetHighestHeightBall(){
		Ball ball = null;
		float maxHeight = float.MinValue;

		Ball[] inPlay = balls.ToArray();
		for (int i = 0; i < inPlay.Length; i++){
			if (inPlay[i].transform.position.y > maxHeight){
				ball = inPlay[i];
				maxHeight = inPlay[i].transform.position.y;
			}
		}

		return ball;
	}
	#endregion
	#region Challenges
	public static void EnableExplosiveBall(){
		Ball[] inPlay = balls.ToArray();
		// With no ball in play, the ball the player holds is armed instead. If there is none, the
		// empty list below leaves everything unchanged.
		if(inPlay.Length == 0 && Player.Instance.HeldBall != null){
			Player.Instance.HeldBall.GetComponent<Ball>().explosive.enabled = true;
			return;
		}
		else{
			List<Ball> avaliable = new List<Ball>();
			for (int i = 0; i < inPlay.Length; i++){
				if (!inPlay[i].IsSpecial()){
					avaliable.Add(inPlay[i]);
				}
			}
			// The slowest non-special ball, by squared speed, is armed; nothing happens when every
			// ball is already special.
			if(avaliable.Count > 0){
				Ball ball = null;
				float minSqrSpeed = float.MaxValue;
			
				for (int i = 0; i < avaliable.Count; i++){
					Ball currentBall = avaliable[i];
					float currentSqrSpeed = avaliable[i].GetComponent<Rigidbody2D>().velocity.sqrMagnitude;
					if (currentSqrSpeed < minSqrSpeed){
						minSqrSpeed = currentSqrSpeed;
						ball = currentBall;
					}
				}
				ball.explosive.enabled = true;
				
			}
		}
	}
	#endregion
	#region CO_ROUTINES
	/// <summary>
	/// Runs for frames steps and invokes f when the remaining count is divisible by phase. frames 4
	/// with phase 2 counts 3, 2, 1, 0, so f runs twice.
	/// </summary>
	private IEnumerator RepeatEveryFixedUpdate(Action f, int frames, int phase = 1){
		while(frames-- > 0){
			if(frames % phase == 0){
				f.Invoke();
			}
			yield return new WaitForFixedUpdate ();
		}
	}
	
	/// <summary>
	/// Hard clamp: velocity is written only when at least one limit was exceeded, with separate
	/// upward and downward vertical limits.
	/// </summary>
	private void ClampSpeed(){
		Vector2 speed = GetComponent<Rigidbody2D>().velocity;
		bool hitLimit = false;
		if(speed.x > maxHSpeed){
			speed.x = maxHSpeed;
			hitLimit = true;
		}
		if(speed.x < -maxHSpeed){
			speed.x = -maxHSpeed;
			hitLimit = true;
		}
		if(speed.y > maxVSpeedUpward){
			speed.y = maxVSpeedUpward;
			hitLimit = true;
		}
		if(speed.y < -maxVSpeedDownward){
			speed.y = -maxVSpeedDownward;
			hitLimit = true;
		}
		
		if(hitLimit){
			GetComponent<Rigidbody2D>().velocity = speed;
		}
	}
	#endregion
	#region STATIC
	/// <summary>
	/// True when any ball in play has a position.y greater than y; false when no ball is in play.
	/// </summary>
	public static bool AnyBelow(float y){
		return balls.Any(ball => y <ball.transform.position.y);
	}
	#endregion
}
