/*
 * Defines one timed action on its GameObject (play audio, shake, rotate, move, scale, fade alpha,
 * or wait), which a comic frame schedules at EventTimelineIndex. The controller calls
 * ActivateEvent. StartAction takes a timeline lock when the event locks the timeline and has a
 * nonzero TimeValue01, and the matching coroutine animates with AuthenticMotion.Ease over
 * TimeValue01 seconds. EndAction then releases that lock, leaves the controller's active list and
 * destroys this component. Value01 to Value03 are per-axis amounts, or for fades the start and end
 * alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ABEvent : MonoBehaviour {

    //SERIALIZED
    [SerializeField] public int EventID;
    [SerializeField] public ActionType EventType;
    [SerializeField] public ActionReference EventReference;
    [SerializeField] public int EventTimelineIndex;
    [SerializeField] public EaseType ActionEase;
    [SerializeField] public AudioSource EventAudio;
    [SerializeField] public float Value01;
    [SerializeField] public float Value02;
    [SerializeField] public float Value03;
    [SerializeField] public float TimeValue01;
    [SerializeField] public bool EventLocksTimeline = true;
    [SerializeField] public bool TimescaleIndependent = true;
    [SerializeField] public int AmountValue01 = 1;
    [SerializeField] public GameObject Object01;

    // PRIVATE
    SpriteRenderer sprite;
    TextMesh textMesh;

    void Awake()
    {
        // An unset EventID of 0 gets a random one from 0 to 999999.
        if (EventID == 0)
        {
            EventID = UnityEngine.Random.Range(0, 1000000);
        }
        sprite = GetComponent<SpriteRenderer>();
        textMesh = GetComponent<TextMesh>();
    }

    public void RegisterEvent()
    {
        ABController.Instance.AddEvent(this);
    }

    public void ActivateEvent()
    {
        // StartAction must run before the coroutine starts, because a coroutine with nothing to
        // wait for reaches EndAction during StartCoroutine and releases the lock at once.
        StartAction();
        switch (EventType)
        {
            case ActionType.AUDIO_ACTION:
                StartCoroutine(AudioAction());
                break;
            case ActionType.SHAKE_ACTION:
                StartCoroutine(ShakeAction());
                break;
            case ActionType.ROTATE_ACTION:
                StartCoroutine(RotateAction());
                break;
            case ActionType.MOVE_ACTION:
                StartCoroutine(MoveAction());
                break;
            case ActionType.SCALE_ACTION:
                StartCoroutine(ScaleAction());
                break;
            case ActionType.FADE_ACTION:
                StartCoroutine(FadeAction());
                break;
            case ActionType.WAIT_ACTION:
                StartCoroutine(WaitAction());
                break;
        }
    }

    public void StartAction()
    {
        // This condition matches EndAction's, so each increment is paired with one decrement;
        // events with a zero duration never lock.
        if (EventLocksTimeline && TimeValue01 != 0)
        {
            ABController.Instance.timelineLocks++;
        }
    }

    public void EndAction()
    {
        if (EventLocksTimeline && TimeValue01 != 0)
        {
            ABController.Instance.timelineLocks--;
        }

        ABController.Instance.RemoveActiveEvent(this);

        // Destroys only this component, so the animated object stays in the scene with its final
        // state.
        Destroy(this);
    }

    IEnumerator AudioAction()
    {
        if(EventAudio != null)
        EventAudio.Play();
        EndAction();
        yield break;
    }

    IEnumerator WaitAction()
    {
        if (TimeValue01 != 0)
        {
            float timer = 0;
            while (timer < TimeValue01)
            {
                // With TimescaleIndependent the wait counts real frame time; otherwise it counts
                // scaled game time.
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        EndAction();
        yield break;
    }

    IEnumerator ShakeAction()
    {
        Vector3 originalPosition = transform.localPosition;
        if (TimeValue01 != 0 && AmountValue01 != 0)
        {
            float timer = 0;
            // TimeValue01 is overwritten with the length of one shake segment; it stays nonzero,
            // so EndAction still releases the lock taken in StartAction. Example: TimeValue01 2
            // and AmountValue01 4 give segments of 0.5 s, and the loop below runs 3 of them.
            TimeValue01 = TimeValue01 / AmountValue01;
            for(int i = 0; i < AmountValue01 - 1; i++)
            {
                timer = 0;
                // Each segment picks a fresh random offset from 0 up to Value01/02/03 per axis and
                // eases from the original position toward it.
                float randomXShift = UnityEngine.Random.Range(0, Value01);
                float randomYShift = UnityEngine.Random.Range(0, Value02);
                float randomZShift = UnityEngine.Random.Range(0, Value03);

                while (timer < TimeValue01)
                {
                    float xShift = (float)AuthenticMotion.Ease(timer, 0, randomXShift, TimeValue01, ActionEase);
                    float yShift = (float)AuthenticMotion.Ease(timer, 0, randomYShift, TimeValue01, ActionEase);
                    float zShift = (float)AuthenticMotion.Ease(timer, 0, randomZShift, TimeValue01, ActionEase);
                    transform.localPosition = originalPosition + new Vector3(xShift, yShift, zShift);
                    timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                    yield return null;
                }
            }
            Vector3 shakePosition = transform.localPosition;
            float xDif = originalPosition.x - transform.localPosition.x;
            float yDif = originalPosition.y - transform.localPosition.y;
            float zDif = originalPosition.z - transform.localPosition.z;
            while(timer < TimeValue01 )
            {
                float xShift = (float)AuthenticMotion.Ease(timer, 0, xDif, TimeValue01, ActionEase);
                float yShift = (float)AuthenticMotion.Ease(timer, 0, yDif, TimeValue01, ActionEase);
                float zShift = (float)AuthenticMotion.Ease(timer, 0, zDif, TimeValue01, ActionEase);
                transform.localPosition = shakePosition + new Vector3(xShift, yShift, zShift);
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        // Whatever the shake did, the object ends back at the position it had when the event
        // started.
        transform.localPosition = originalPosition;
        EndAction();
        yield break;
    }

    IEnumerator RotateAction()
    {
        Quaternion originalRotation = transform.localRotation;
        if (TimeValue01 != 0)
        {
            float timer = 0;
            while (timer < TimeValue01)
            {
                float xShift = (float)AuthenticMotion.Ease(timer, 0, Value01, TimeValue01, ActionEase);
                float yShift = (float)AuthenticMotion.Ease(timer, 0, Value02, TimeValue01, ActionEase);
                float zShift = (float)AuthenticMotion.Ease(timer, 0, Value03, TimeValue01, ActionEase);
                // Value01 to Value03 are Euler degree offsets added to the starting angles.
                transform.localRotation = Quaternion.Euler(originalRotation.eulerAngles.x + xShift, originalRotation.eulerAngles.y + yShift, originalRotation.eulerAngles.z + zShift);
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        // The loop stops once the timer passes TimeValue01, so the exact end rotation is set here.
        // Example: a start z of 10 with Value03 90 ends at z 100.
        transform.localRotation = Quaternion.Euler(originalRotation.eulerAngles.x + Value01, originalRotation.eulerAngles.y + Value02, originalRotation.eulerAngles.z + Value03);
        EndAction();
        yield break;
    }

    IEnumerator ScaleAction()
    {
        Vector3 originalScale = transform.localScale;
        if (TimeValue01 != 0)
        {
            float timer = 0;
            while (timer < TimeValue01)
            {
                float xShift = (float)AuthenticMotion.Ease(timer, 0, Value01, TimeValue01, ActionEase);
                float yShift = (float)AuthenticMotion.Ease(timer, 0, Value02, TimeValue01, ActionEase);
                float zShift = (float)AuthenticMotion.Ease(timer, 0, Value03, TimeValue01, ActionEase);
                // The scale change is added to the starting scale; for example (1,1,1) with values
                // 0.5, 0.5, 0 ends at (1.5,1.5,1).
                transform.localScale = originalScale + new Vector3(xShift, yShift, zShift);
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        transform.localScale = originalScale + new Vector3(Value01, Value02, Value03);
        EndAction();
        yield break;
    }

    IEnumerator MoveAction()
    {
        Vector3 originalPosition = transform.localPosition;
        if (TimeValue01 != 0)
        {
            float timer = 0;
            while (timer < TimeValue01)
            {
                float xShift = (float)AuthenticMotion.Ease(timer, 0, Value01, TimeValue01, ActionEase);
                float yShift = (float)AuthenticMotion.Ease(timer, 0, Value02, TimeValue01, ActionEase);
                float zShift = (float)AuthenticMotion.Ease(timer, 0, Value03, TimeValue01, ActionEase);
                transform.localPosition = originalPosition + new Vector3(xShift, yShift, zShift);
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        // The move is a relative offset in local space from where the object stood when the event
        // started.
        transform.localPosition = originalPosition + new Vector3(Value01, Value02, Value03);
        EndAction();
        yield break;
    }

    IEnumerator FadeAction()
    {
        // Keeps the RGB of the sprite, else the text mesh, else white; only alpha changes.
        Color ObjectColor = Color.white;
        if (sprite)
        {
            ObjectColor = sprite.color;
        }else if (textMesh)
        {
            ObjectColor = textMesh.color;
        }

        if (TimeValue01 != 0)
        {
            float timer = 0;
            // The timer is advanced once before the loop, so the first alpha drawn is already
            // slightly past Value01.
            timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
            while (timer < TimeValue01)
            {
                // Eases from Value01 by the change Value02 - Value01; for example 1 to 0 fades the
                // object out.
                float alphaShift = (float)AuthenticMotion.Ease(timer, Value01, Value02 - Value01, TimeValue01, ActionEase);

                if (sprite != null)
                {
                    sprite.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, alphaShift);
                }
                else if(textMesh != null)
                {
                    textMesh.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, alphaShift);
                }
                timer += (TimescaleIndependent == true) ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }

        // Sets the exact final alpha Value02. With neither a SpriteRenderer nor a TextMesh,
        // nothing visible changes, but EndAction still runs.
        if (sprite != null)
        {
            sprite.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, Value02);
        }
        else if (textMesh != null)
        {
            textMesh.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, Value02);
        }
        EndAction();
        yield break;
    }

}
