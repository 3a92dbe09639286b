/*
 * Drives the player character. Each frame it reads touch, virtual-button, tilt or keyboard input,
 * moves the player sideways within a strip of the court and steers the Animator, and it pushes the
 * ball on contact. The ball is held (heldBall set, ball inactive), then waits for the kick
 * (targetBall set by PrepareToStart), then is in play (both null). GetNewBall puts a ball back in
 * the player's hands, and ResetHeldBall does the same after three seconds if KickBall never
 * released it. At game end, or when a ball is regained outside the animation limits, Update first
 * walks the player to a limit point.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the newest Player; the Player component of any earlier instance is
    /// destroyed.
    /// </summary>
    public static Player Instance
    {
        get;
        private set;
    }

    public GameObject HeldBall
    {
        get { return this.heldBall; }
    }

    /// <summary>
    /// Chooses the input branch in ProcessInput; a value outside the three handled modes throws
    /// there.
    /// </summary>
    public ControlMode controlMode = ControlMode.TOUCH;

    [SerializeField]
    [Range(0f, 5f)]
    private float speed = 1f;

    [Range(50, 150)]
    public float kickStrength = 100f;

    private EdgeCollider2D upperBar;

    [SerializeField]
    private AudioSource GotJimmySound;

    [SerializeField]
    private AudioSource GotSmudgeSound;

    [SerializeField]
    private AudioSource GotMagaliSound;

    [SerializeField]
    private AudioSource GotFluffySound;

    [SerializeField]
    private AudioSource GotJeremiahSound;

    [SerializeField]
    private AudioSource GotNickNopeSound;

    [SerializeField]
    private AudioSource KickSound;

    [SerializeField]
    private AudioSourceTemplate[] m_footstepSounds;

    private Animator animator;
    private bool running;
    /// <summary>
    /// The previous frame's input as -1 left, 1 right or 0 still. ApplyAnimation reads it before
    /// Update overwrites it, so movement lags input by one frame.
    /// </summary>
    private float direction;
    /// <summary>
    /// The last non-zero input direction, kept after input stops; PrepareToStart uses it to choose
    /// the kickoff facing.
    /// </summary>
    private float currentDirection;
    [SerializeField]
    private GameObject fluffy;
    [SerializeField]
    private SpriteRenderer stars;
    [SerializeField]
    private Transform m_leftAnimationLimit;
    [SerializeField]
    private Transform m_rightAnimationLimit;

    [SerializeField]
    private Transform ballStart;

    [SerializeField]
    private GameObject ballprefab;
    /// <summary>
    /// The ball in the player's hands, kept inactive; null from the start of the kickoff until
    /// GetNewBall runs again.
    /// </summary>
    private GameObject heldBall;
    /// <summary>
    /// The ball released for the kickoff and waiting for KickBall; null when no kickoff is pending.
    /// </summary>
    private GameObject targetBall;

    /// <summary>
    /// True from the knee tap until the end of PrepareToStart; while it is set, input is frozen and
    /// ApplyAnimation does nothing.
    /// </summary>
    private bool makingKickoff;
    public BoxCollider2D kneeBounds;

    [Range(2, 4)]
    public float kneeDistance = 2f;

    /// <summary>
    /// The distance kept from each edge of the 0..3 court strip; with 0.3 the player stays between
    /// x 0.3 and 2.7.
    /// </summary>
    [SerializeField]
    [Range(0.1f, 0.6f)]
    private float margin;

    /// <summary>
    /// True once the player stands at its end or corner target, or when it started inside the
    /// animation limits.
    /// </summary>
    private bool m_reachedAnimationLimitSpot;

    private bool m_gameEnded;
    private bool m_hasWon;
    private bool m_cornerLostBall;
    private Vector3 m_target;
    private Animator starsNickNopeAnimator;
    private StarAnimation starAnimationStatus;
    /// <summary>
    /// Shared by all instances and kept across scenes. The first Player fills it from its templates
    /// and then drops its own template array.
    /// </summary>
    private static AudioSource[] s_footstepSounds;

    public static UnityEngine.Events.UnityAction OnPlayerGetNewBall;

    public static UnityEngine.Events.UnityAction OnPlayerWasClicked;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(Instance);
        }

        Instance = this;

        this.upperBar = GetComponentInChildren<EdgeCollider2D>();
        this.animator = GetComponent<Animator>();
        starsNickNopeAnimator = stars.GetComponent<Animator>();
    }

    private void Start()
    {
        // Reuses a Ball already in the scene or spawns one, and puts it straight into the player's
        // hands.
        Ball existingBall = FindObjectOfType<Ball>();
        GameObject newball = existingBall != null ? existingBall.gameObject : Instantiate(ballprefab);
        GetNewBall(newball);

        LevelManager.Instance.GameEnded += OnGameEnd;
        m_gameEnded = false;
        m_cornerLostBall = false;

        if (s_footstepSounds == null)
        {
            s_footstepSounds = new AudioSource[m_footstepSounds.Length];
            for (int i = 0; i < m_footstepSounds.Length; i++)
            {
                s_footstepSounds[i] = AudioManager.Instance.InstantiateSFX(m_footstepSounds[i], null);
            }
            m_footstepSounds = null;
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Draws the allowed strip. With margin 0.3, m is 0.6, w is 2.4 and the centre is (1.5, 2),
        // so the box spans x 0.3 to 2.7 and y 0 to 4, the same range that ApplyAnimation clamps
        // to.
        float m = margin * 2f;
        float w = 3f - m;
        float h = 4f;
        Vector3 center = (new Vector3(w + m, h)) * 0.5f;
        Gizmos.color = Color.gray;
        Gizmos.DrawWireCube(center, new Vector3(w, h));
    }

    private void Update()
    {
        // Game End!
        if (m_gameEnded)
        {
            // Walks toward m_target until the squared distance falls below 0.05 (about 0.22
            // units), then plays victory with a random celebration value, or defeat. Input is
            // never read again after the game ends.
            if (!m_reachedAnimationLimitSpot)
            {
                Vector3 diff = (m_target - transform.position).normalized;
                direction = diff.x < 0 ? -1 : 1;

                ApplyAnimation(direction);
                if ((transform.position - m_target).sqrMagnitude < 0.05f)
                {
                    m_reachedAnimationLimitSpot = true;
                    animator.SetBool("keepBall", false);
                    if (m_hasWon)
                    {
                        animator.SetFloat("celebration", Random.Range(0.0f, 1.0f));
                        animator.SetBool("victory", true);
                    }
                    else
                    {
                        animator.SetBool("defeat", true);
                    }
                }
            }
            return;
        }

        // After a ball is regained outside the limits, the player first walks back to the limit
        // point, then switches to walking with the ball.
        if (m_cornerLostBall)
        {
            if (!m_reachedAnimationLimitSpot)
            {
                Vector3 diff = (m_target - transform.position).normalized;
                direction = diff.x < 0 ? -1 : 1;

                ApplyAnimation(direction);
                if ((transform.position - m_target).sqrMagnitude < 0.05f)
                {
                    animator.SetBool("walkingBall", true);
                    m_cornerLostBall = false;
                }
            }
            return;
        }

        // Input is processed only while the level runs and time is not paused.
        if (!LevelManager.Instance.IsRunning || TimeManager.Instance.IsPaused)
        {
            return;
        }

        // The possibly reversed input sets this frame's facing and next frame's movement, because
        // direction is assigned after ApplyAnimation.
        float newDirection = ProcessInput();
        newDirection = ProcessPowerUps(newDirection);
        ApplyAnimation(newDirection);
        direction = newDirection;
    }

    private float ProcessPowerUps(float newDirection)
    {
        // While the NickNope timer runs, the input is reversed and the stars are shown; the timer
        // counts down here in scaled time.
        if (CollectibleManager.NickNopeTime > 0)
        {
            //reverses controls
            newDirection = -newDirection;
            CollectibleManager.NickNopeTime -= Time.deltaTime;

            stars.enabled = true;
            //set star visibility going down
            if (CollectibleManager.NickNopeTime > 4 && starAnimationStatus != StarAnimation.NORMAL)
            {
                starsNickNopeAnimator.SetLayerWeight(1, 0.0f);
                starAnimationStatus = StarAnimation.NORMAL;
            }
            // The blink layer weight rises as the timer runs out: 0 above 4 s, 0.5 below 4 s and
            // 0.95 below 2 s. Each step is taken only from the one before it, so a timer already
            // under 2 s goes to slow blink first and reaches medium on the next frame.
            if (CollectibleManager.NickNopeTime < 4 && starAnimationStatus == StarAnimation.NORMAL)
            {
                starsNickNopeAnimator.SetLayerWeight(1, 0.5f);
                starAnimationStatus = StarAnimation.BLINK_SLOW;
            }
            else if (CollectibleManager.NickNopeTime < 2 && starAnimationStatus == StarAnimation.BLINK_SLOW)
            {
                starsNickNopeAnimator.SetLayerWeight(1, 0.95f);
                starAnimationStatus = StarAnimation.BLINK_MEDIUM;
            }
        }
        else
        {
            stars.enabled = false;
        }

        return newDirection;
    }

    /// <summary>
    /// Subscribed in Start to LevelManager.GameEnded. Outside the animation limits, the player
    /// first walks to the nearer limit and Update plays the end animation on arrival; inside them,
    /// that animation starts at once.
    /// </summary>
    private void OnGameEnd(bool hasWon)
    {
        m_gameEnded = true;
        m_hasWon = hasWon;

        if (transform.position.x < m_leftAnimationLimit.position.x)
        {            
            m_reachedAnimationLimitSpot = false;
            m_target = m_leftAnimationLimit.position;
        }
        else if (transform.position.x > m_rightAnimationLimit.position.x)
        {
            m_target = m_rightAnimationLimit.position;
            m_reachedAnimationLimitSpot = false;
        }
        else
        {
            m_reachedAnimationLimitSpot = true;

            animator.SetBool("keepBall", false);
            animator.SetBool("walkingBall", false);
            if (m_hasWon)
            {
                animator.SetFloat("celebration", Random.Range(0.0f, 1.0f));
                animator.SetBool("victory", true);
            }
            else
            {
                animator.SetBool("defeat", true);
            }
        }
    }

    /// <summary>
    /// Uses the same limit test as OnGameEnd, but only arms the walk back; Update sets walkingBall
    /// when the player arrives.
    /// </summary>
    private void CornerBallLost()
    {
        if (transform.position.x < m_leftAnimationLimit.position.x)
        {
            m_reachedAnimationLimitSpot = false;
            m_target = m_leftAnimationLimit.position;
            m_cornerLostBall = true;
        }
        else if (transform.position.x > m_rightAnimationLimit.position.x)
        {
            m_target = m_rightAnimationLimit.position;
            m_reachedAnimationLimitSpot = false;
            m_cornerLostBall = true;
        }
        else
        {
            m_reachedAnimationLimitSpot = true;
            m_cornerLostBall = false;
        }
    }
    private float ProcessInput()
    {
        // During the kickoff the previous direction is kept, so the player does not change course.
        if (makingKickoff) return direction;

        float inputDirection = 0;
        Vector3 curPos = transform.position;
        switch (controlMode)
        {
            // A press right of the screen centre means right and left of it means left; a press
            // exactly at the centre leaves the input at 0.
            case ControlMode.VIRTUAL_BUTTONS:
                if (Input.touchCount > 0 || Input.GetMouseButton(0))
                {
                    if (Input.mousePosition.x > Screen.width / 2f) {
                        currentDirection = inputDirection = 1;
                    }
                    else if (Input.mousePosition.x < Screen.width / 2f) {
                        currentDirection = inputDirection = -1;
                    }
                }
                break;
            case ControlMode.TOUCH:
                // The player runs toward the pointer mapped onto the 0..3 strip, unless it is
                // within 0.1 units of the player. For example, a pointer at 75% of the screen
                // width maps to 2.25, so a player at x 1.0 runs right.
                if (Input.GetMouseButton(0))
                {
                    float mousePosition = Player.MousePosition();
                    if (mousePosition > curPos.x + 0.1f)
                        currentDirection  = inputDirection = 1;
                    else if (mousePosition < curPos.x - 0.1f)
                        currentDirection = inputDirection = -1;
                }
                break;
            case ControlMode.TILT:
                // Gravity is in g, so x stays within -1..1; a tilt past 0.1 g runs that way.
                if (Input.gyro.gravity.x > 0.1f) {
                    currentDirection  = inputDirection = 1;
                }
                else if (Input.gyro.gravity.x < -0.1f) {
                    currentDirection = inputDirection = -1;
                }
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }

        // Keyboard keys are checked last and override the touch, button or tilt result.
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            currentDirection  = inputDirection = 1;
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            currentDirection = inputDirection = -1;
        }

        //if ball is being held, check for touches on the screen
        if(heldBall != null && animator.GetBool("walkingBall"))
        {
            // A kickoff can start only from a touch that begins this frame, and only while the
            // player is walking with the ball.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    this.KickStartBall(touch.position);
                }
            }
        }

        return inputDirection;
    }

    private void KickStartBall(Vector3 inPosition)
    {
        //try to get collision
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(inPosition);
        // The point is flattened to z 0 so the camera's depth does not keep it outside the 2D knee
        // bounds.
        worldPos.z = 0f;
        Vector2 touchPos = new Vector2(worldPos.x, worldPos.y);
        
        // A tap inside the knee bounds starts the kickoff; taps elsewhere are ignored.
        if (this.kneeBounds.bounds.Contains(worldPos))
        {
            animator.SetBool("walkingBall", false);
            animator.SetBool("run", false);
            StartCoroutine(this.PrepareToStart(this.currentDirection));
            // Set right after StartCoroutine; the coroutine has only paused at its first wait by
            // then, so the flag is already set before it turns the player.
            makingKickoff = true;
            if (null != OnPlayerWasClicked)
            {
                OnPlayerWasClicked.Invoke();
            }
        }
    }

    public static float MousePosition()
    {
        // Scales the screen x to 0..3 world units, which matches the court strip that
        // ApplyAnimation clamps to.
        return 3f * Input.mousePosition.x / Screen.width;
    }

    /// <summary>
    /// Holds the ball pose for 0.1 s, faces the last input direction, and turns back if that puts
    /// the ball start point outside the viewport horizontally. It then moves the held ball there,
    /// hands it to targetBall and starts the three-second ResetHeldBall fallback.
    /// </summary>
    IEnumerator PrepareToStart(float newDirection)
    {
        animator.SetBool("keepBall", true);
        yield return new WaitForSeconds(0.1f);
        animator.SetBool("keepBall", false);

        this.Turn(newDirection);
        Vector3 ballViewport = Camera.main.WorldToViewportPoint(ballStart.position);
        if (0 > ballViewport.x || ballViewport.x > 1)
        {
            this.Turn(-newDirection);
        }

        this.heldBall.transform.position = this.ballStart.position;
        this.targetBall = this.heldBall;
        this.heldBall = null;
        this.makingKickoff = false;
        StartCoroutine("ResetHeldBall");
    }

    private void ApplyAnimation(float newDirection)
    {
        if (makingKickoff) return;

        AnimatorStateInfo newState = animator.GetCurrentAnimatorStateInfo(0);

        if (!m_cornerLostBall)
        {
            if (this.heldBall != null)
            {
                if (newDirection != 0)
                {
                    this.Turn(newDirection);
                }
                // Running follows the previous frame's direction. On the first frame of input the
                // player only turns, and it starts running on the next frame.
                bool directionChanged = Mathf.Abs(this.direction) > Mathf.Epsilon;
                animator.SetBool("run", directionChanged);
                //if we are holding the ball and already running, walking with the ball should be disabled
                if (animator.GetBool("run"))
                    animator.SetBool("walkingBall", false);
                //but if we are not holding it anymore, then we enable the walkingBall
                else
                    animator.SetBool("walkingBall", true);
            }
            else if (this.targetBall == null)
            {
                // With the ball in play, running needs input on both this frame and the last. For
                // example, direction 1 with new input 0 gives a product of 0, so running stops.
                if (Mathf.Abs(newDirection * direction) < Mathf.Epsilon)
                {
                    animator.SetBool("run", false);
                }
                else
                {
                    this.Turn(this.direction);
                    animator.SetBool("run", Mathf.Abs(direction) > Mathf.Epsilon);
                }
            }
        }
        else
        {
            // While walking back to a limit, the player faces and runs along the direction that
            // Update computed toward the target.
            Turn(newDirection);
            animator.SetBool("run", Mathf.Abs(direction) > Mathf.Epsilon);
        }

        // The player moves only while the Animator is in a state tagged run, and the move always
        // uses direction rather than this frame's input.
        if (newState.IsTag("run"))
        {
            //Position constraint - between knees bounds and middle of the court, so it cannot go to the other side
            Vector3 pos = this.transform.position;

            float newPos = pos.x + (direction * speed * Time.deltaTime);
            // With direction 1, speed 1 and a 0.02 s frame, x moves 0.02 units right before
            // clamping.
            pos.x = Mathf.Clamp(newPos, margin, 3f - margin);

            this.transform.position = pos;
        }
    }

    /// <summary>
    /// If KickBall has not cleared targetBall within three seconds, the released ball goes back
    /// into the player's hands; KickBall stops this coroutine.
    /// </summary>
    IEnumerator ResetHeldBall()
    {
        yield return new WaitForSeconds(3);
        if (this.targetBall != null)
        {
            this.GetNewBall(this.targetBall);
        }
    }

    /// <summary>
    /// A negative direction keeps the unrotated pose; zero or positive rotates 180° about Y.
    /// KickBall reads this rotation back to choose the kick side.
    /// </summary>
    private void Turn(float direction)
    {
        if (direction < 0)
        {
            this.transform.rotation = Quaternion.identity;
        }
        else
        {
            this.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    /// <summary>
    /// Frame 1 restores the facing from direction; any other frame value does nothing.
    /// </summary>
    public void OnIdleFrame(int frame)
    {
        switch (frame)
        {
            case 0: //keep doing nothing
                break;
            case 1:
                this.Turn(direction);
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        //block collision if kicking
        AnimatorStateInfo newState = animator.GetCurrentAnimatorStateInfo(0);
        // Contacts during a kick animation are ignored entirely, including the Fluffy activation
        // below.
        if (newState.IsTag("kick")) return;

        //iterator thorugh contacts
        for (int i = 0; i < collision.contacts.Length; i++)
        {
            ContactPoint2D contact = collision.contacts[i];

            if (contact.collider.gameObject.tag.Equals("Ball"))
            {
                Vector2 desiredForce;
                // otherCollider is this player's collider; any collider that isn't a polygon
                // counts as the head.
                PolygonCollider2D col = (contact.otherCollider as PolygonCollider2D);

                if (col == null)
                {
                    //Kick Head
                    animator.SetTrigger("head");
                    desiredForce = new Vector2(0, 0.8f * this.kickStrength);
                }
                else
                {
                    desiredForce = Vector2.zero;
                    //check knee or foot
                    if (this.kneeBounds.bounds.Contains(contact.point))
                    {
                        //knee
                        animator.SetTrigger("knee");
                        desiredForce = contact.normal.normalized *
                            1 *
                            this.kickStrength;
                    }
                    else
                    {
                        //foot
                        animator.SetTrigger("foot");
                        desiredForce = contact.normal.normalized *
                            1.5f *
                            this.kickStrength;
                    }

                    //turn in the right direction
                    this.Turn(contact.point.x < this.transform.position.x ? -1 : 1);
                }

                // The force is flipped whenever it points downward, so a kick never sends the ball
                // down.
                if (desiredForce.y < 0)
                    desiredForce = -desiredForce;

                //direct mixture
                desiredForce.x = desiredForce.x + (this.direction * this.kickStrength * 0.2f);

                // For example, with kickStrength 100, a foot contact with normal (0, 1) while
                // moving right gives 1.5 × 100 = (0, 150), and the 0.2 × 100 run bonus makes it
                // (20, 150).
                contact.collider.GetComponent<Rigidbody2D>().AddForce(desiredForce);

                //Increase score when kick
                LevelManager.Instance.Kicks++;
                //reset combo
                LevelManager.Instance.Combo = 0;

                KickSound.Play();
            }
            else
            {
                Debug.LogWarning("[Player] WARNING: Player Collided with something else: <" + contact.collider.gameObject.name + ">");
            }
        }

        // Fluffy appears on any collision that isn't ignored while its timer is positive, not only
        // on ball contacts.
        if (!fluffy.activeInHierarchy && CollectibleManager.FluffyTime > 0)
        {
            fluffy.SetActive(true);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // On every physics step of contact, the other body is pushed up with 100 units of force,
        // so a ball lying on the player keeps getting lifted.
        collision.collider.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100));
    }

    /// <summary>
    /// Plays the pickup sound for the collected type; an unmatched type plays nothing.
    /// </summary>
    public void GotPowerUp(Collectible.TYPE powerupType)
    {
        switch (powerupType)
        {
            case Collectible.TYPE.JIMMY:
                {
                    GotJimmySound.Play();
                }
                break;
            case Collectible.TYPE.SMUDGE:
                {
                    GotSmudgeSound.Play();
                }
                break;
            case Collectible.TYPE.MAGGY:
                {
                    GotMagaliSound.Play();
                }
                break;
            case Collectible.TYPE.FLUFFY:
                {
                    GotFluffySound.Play();
                }
                break;
            case Collectible.TYPE.JEREMIAH:
                {
                    GotJeremiahSound.Play();
                }
                break;
            case Collectible.TYPE.NICKNOPE:
                {
                    GotNickNopeSound.Play();
                }
                break;
        }
    }

    /// <summary>
    /// Deactivates the ball, makes it the held ball and clears any pending kickoff ball. It then
    /// checks whether a walk back inside the limits is needed, and only after that notifies
    /// listeners.
    /// </summary>
    public void GetNewBall(GameObject ball)
    {
        ball.SetActive(false);
        this.heldBall = ball;
        this.targetBall = null;

        CornerBallLost();

        if (OnPlayerGetNewBall != null)
        {
            OnPlayerGetNewBall.Invoke();
        }
    }

    /// <summary>
    /// Releases targetBall, or the held ball if no kickoff is pending, with a (100, 100) force
    /// mirrored to the facing; the unrotated pose gives (-100, 100). Does nothing when there is no
    /// ball.
    /// </summary>
    private void KickBall()
    {
        if (this.targetBall == null)
        {
            if (this.heldBall == null)
            {
                return;
            }
            this.targetBall = this.heldBall;
            this.heldBall = null;
        }

        this.targetBall.SetActive(true);
        //deflect force
        Vector2 desiredForce = new Vector2(100, 100);
        if (this.transform.rotation.eulerAngles.y < 90)
        {
            desiredForce.x = -(desiredForce.x);
        }
        this.targetBall.GetComponent<Rigidbody2D>().AddForce(desiredForce);

        //send force
        this.KickSound.Play();
        this.targetBall = null;
        
        this.StopCoroutine("ResetHeldBall");
    }

    public void PlayRandomFootstepSound()
    {
        // Picks one of the shared footstep sources created in Start, with equal odds.
        int index = Random.Range(0, s_footstepSounds.Length);
        s_footstepSounds[index].Play();
    }
}
