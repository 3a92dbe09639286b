/*
 * Rescues a falling ball once per collectible charge: Save stops the ball, pauses time and tweens
 * this object sideways to sit under the ball at its starting height. When that tween ends, iTween
 * calls SlideOut by name, which kicks the ball upward, sets the combo by assist level, tweens
 * further the same way and eases time back over half the tween time. ResetSlide then snaps home
 * and clears IsSliding. One shared hashtable holds the tween settings for both moves.
 */
using UnityEngine;

public class Saviour : MonoBehaviour
{

    [SerializeField]
    public AudioSource slideClip;
    [SerializeField]
    public AudioSource hittingBallClip;

    EdgeCollider2D edgeCollider;

    public iTween.EaseType easetype;
    System.Collections.Hashtable hash;
    private Vector3 startPosition;
    private Vector3 movement;
    public Transform testTarget;
    private Ball ball;
    [Range(1.0f, 5.0f)]
    public float time = 2f;

    public bool IsSliding { get; private set; }
    public static Saviour Instance { get; private set; }

    void Awake()
    {
        // The newest instance replaces any earlier one.
        if (Instance != null)
        {
            Destroy(Instance);
        }
        Instance = this;
    }

    void OnDestroy()
    {
        // The copy Awake destroyed must not clear the new Instance.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        startPosition = transform.position;
        // Built once; later moves overwrite only the position and oncomplete keys.
        hash = iTween.Hash("ignoretimescale", true, "easetype", easetype, "time", time, "space", Space.World);
    }

    public bool Save(Ball ball)
    {
        // Refusing while sliding keeps ball and movement from being overwritten mid-tween.
        if (!IsSliding && CollectibleManager.Savior > 0)
        {
            this.ball = ball;
            ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            SlideIn(ball.transform.position);
            CollectibleManager.Savior--;
            return true;
        }
        return false;
    }

    void SlideIn(Vector3 position)
    {
        slideClip.Play();
        IsSliding = true;
        TimeManager.Instance.Pause(this, 0.1f);
        // Only x and z follow the ball. Start (0,-4) and ball (2,1) give target (2,-4) and
        // movement (2,0).
        position.y = startPosition.y;
        movement = position - startPosition;
        hash["position"] = position;
        hash["oncomplete"] = "SlideOut";
        iTween.MoveTo(gameObject, hash);
    }

    void SlideOut()
    {
        hittingBallClip.Play();
        Rigidbody2D ballRigidbody = ball.GetComponent<Rigidbody2D>();
        ballRigidbody.velocity = new Vector2(ballRigidbody.velocity.x, 0.0f);
        ballRigidbody.AddForce(new Vector2(0, 140));
        ballRigidbody.AddTorque(5f);

        // Level 0 resets the combo, levels 2 and 3 raise it to at least 4 or 9, and level 1 leaves
        // it as is.
        switch (UserManager.PlayerInfo.Assists.Smudge)
        {
            case t_AssistLevel.LEVEL_0:
                LevelManager.Instance.Combo = 0;
                break;
            case t_AssistLevel.LEVEL_1:
                break;
            case t_AssistLevel.LEVEL_2:
                if (LevelManager.Instance.Combo < 4)
                {
                    LevelManager.Instance.Combo = 4;
                }
                break;
            case t_AssistLevel.LEVEL_3:
                if (LevelManager.Instance.Combo < 9)
                {
                    LevelManager.Instance.Combo = 9;
                }
                break;
            default:
                break;
        }
        
        // Exits to three times the inward offset: movement (2,0) ends at (6,-4).
        hash["position"] = startPosition + (movement * 3);
        hash["oncomplete"] = "ResetSlide";
        iTween.MoveTo(gameObject, hash);
        TimeManager.Instance.UnPause(this, time / 2, TimeManager.PauseMode.SLOWDOWN);
        ball.immortal = false;
    }

    void ResetSlide()
    {
        IsSliding = false;
        transform.position = startPosition;
        ball = null;
    }
    void OnTriggerEnter2D(Collider2D collider)
    {}
}
