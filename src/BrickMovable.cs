/*
 * Moves a brick through a list of local-space targets in one coroutine: each step waits its
 * InitialDelay, then interpolates from the current position to TransitionTo over TimeOfTransition
 * seconds, either linearly or eased. After each step, the movement type picks the next index:
 * forward with wrap, backward with wrap, back and forth, or forward once and then stop. Shake adds
 * per-frame jitter along the path; Brick.Shake calls it while this component is enabled, and a
 * STOPPER that finishes disables itself and passes any shaking back to Brick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Brick))]
public class BrickMovable : MonoBehaviour
{
    [Serializable]
    public class BrickMovement
    {
        /// <summary>
        /// Target local position of the step.
        /// </summary>
        public Vector2 TransitionTo;
        /// <summary>
        /// Step length in seconds; 0 or less jumps straight to the target.
        /// </summary>
        public float TimeOfTransition;
        /// <summary>
        /// Wait before the step starts, repeated every time the step comes round.
        /// </summary>
        public float InitialDelay;
    }

    /// <summary>
    /// LOOP counts up and wraps to 0, LOOP_INVERTED counts down and wraps to the last step,
    /// ELEVATOR_LOOP goes back and forth, and STOPPER runs to the last step once and stops.
    /// </summary>
    public enum BrickMovementType
    {
        LOOP, 
        ELEVATOR_LOOP,
        STOPPER,
        LOOP_INVERTED
    }

    /// <summary>
    /// DEFAULT moves at constant speed; SMOOTH_STEP eases in and out.
    /// </summary>
    public enum BrickSmoothType
    {
        DEFAULT,
        SMOOTH_STEP,
    }

    [SerializeField]
    private List<BrickMovement> m_brickMovements;

    [SerializeField]
    private BrickMovementType m_movementType;

    [SerializeField]
    private BrickSmoothType m_smoothType;

    /// <summary>
    /// First step; an index past the end falls back to 0.
    /// </summary>
    [SerializeField]
    public int startIndex = 0;

    /// <summary>
    /// One-time wait before the first step.
    /// </summary>
    [SerializeField]
    public float startDelay = 0;

    /// <summary>
    /// One-way: nothing here sets it back to false.
    /// </summary>
    private bool m_shaking;

    private int m_moveCounter;

    private Brick m_brick;
    
    private void Awake()
    {
        m_brick = GetComponent<Brick>();
    }

    private void Start()
    {
        // Without movements no coroutine starts and the brick stays put.
        if (m_brickMovements.Count == 0)
        {
            return;
        }

        if (m_brickMovements.Count - 1 >= startIndex)
        {
            m_moveCounter = startIndex;
        }
        else
        {
            m_moveCounter = 0;
        }

        StartCoroutine(MoveBrick());
    }

    void OnDestroy()
    {
        // Ends MoveBrick together with the component.
        StopAllCoroutines();
    }

    IEnumerator MoveBrick()
    {
        int elevatorDirection = 1;
        if (startDelay > 0.0f)
        {
            yield return new WaitForSeconds(startDelay);
        }

        while (true)
        {
            if (m_brickMovements[m_moveCounter].InitialDelay > 0)
            {
                yield return new WaitForSeconds(m_brickMovements[m_moveCounter].InitialDelay);
            }

            Vector2 target = m_brickMovements[m_moveCounter].TransitionTo;
            Vector2 startingPosition = transform.localPosition;
            // Timing uses Time.time, so each step follows scaled game time.
            float startMoveTime = Time.time;
            float valueOfTransition = 0.0f;
            float valueOfLerp = 0.0f;
            float transitionTotalTime = m_brickMovements[m_moveCounter].TimeOfTransition;

            while (valueOfTransition < 1)
            {
                if (transitionTotalTime > 0.0f)
                {
                    valueOfTransition = ((Time.time - startMoveTime) / transitionTotalTime);
                }
                else
                {
                    valueOfTransition = 1.0f;
                }

                switch (m_smoothType)
                {
                    case (BrickSmoothType.SMOOTH_STEP):
                        {
                            // Sine ease: t 0 gives 0, t 0.5 gives 0.5 and t 1 gives 1, with zero
                            // speed at both ends. The last frame can pass t = 1; t 1.1 gives about
                            // 0.976, which the snap after the loop corrects.
                            valueOfLerp = Mathf.Sin(((valueOfTransition * 2) - 1) * Mathf.PI / 2) * 0.5f + 0.5f;
                            break;
                        }
                    case (BrickSmoothType.DEFAULT):
                        {
                            valueOfLerp = valueOfTransition;
                            break;
                        }
                }
                // Each frame adds 0.01 units on each axis, with a random sign per axis, to the
                // path position, so the jitter stays centered on the path.
                if (m_shaking)
                {
                    Vector2 currentPosition = Vector2.Lerp(startingPosition, target, valueOfLerp);
                    int coin = UnityEngine.Random.Range(0, 2);
                    if (coin == 1)
                    {
                        currentPosition += Vector2.right / 100.0f;
                    }
                    else
                    {
                        currentPosition += -Vector2.right / 100.0f;
                    }
                    coin = UnityEngine.Random.Range(0, 2);
                    if (coin == 1)
                    {
                        currentPosition += Vector2.up / 100.0f;
                    }
                    else
                    {
                        currentPosition += -Vector2.up / 100.0f;
                    }
                    transform.localPosition = currentPosition;
                }
                else
                {
                    transform.localPosition = Vector2.Lerp(startingPosition, target, valueOfLerp);
                }
                yield return null;
            }
            // Snaps to the exact target, which also finishes an eased step that fell short.
            transform.localPosition = target;
            switch (m_movementType)
            {
                case BrickMovementType.STOPPER:
                    {
                        // After the last step the component disables itself, so Brick.Shake stops
                        // delegating here; a shake in progress is handed to Brick, which then
                        // jitters in place.
                        m_moveCounter++;
                        if (m_moveCounter > (m_brickMovements.Count - 1))
                        {
                            enabled = false;
                            if (m_shaking)
                            {
                                m_brick.Shake();
                            }
                            m_brick = null;
                            yield break;
                        }
                        break;
                    }

                case BrickMovementType.LOOP:
                    {
                        m_moveCounter++;
                        if (m_moveCounter > (m_brickMovements.Count - 1))
                        {
                            m_moveCounter = 0;
                        }
                        break;
                    }

                case BrickMovementType.ELEVATOR_LOOP:
                    {
                        // Elevator runs back and forth: 0,1,2,1,0,…; on overshoot it reverses and
                        // steps back past the end it just ran. With one movement it stays at index 0.
                        m_moveCounter = m_moveCounter + elevatorDirection;
                        if (m_moveCounter < 0 || m_moveCounter > (m_brickMovements.Count - 1))
                        {
                            elevatorDirection = elevatorDirection * -1;
                            m_moveCounter = Mathf.Clamp(m_moveCounter + 2 * elevatorDirection, 0, m_brickMovements.Count - 1);
                        }
                        break;
                    }

                case BrickMovementType.LOOP_INVERTED:
                    {
                        m_moveCounter--;
                        if (m_moveCounter < 0)
                        {
                            m_moveCounter = (m_brickMovements.Count - 1);
                        }
                        break;
                    }
            }
        }
    }

    public void Shake()
    {
        // Read by MoveBrick on its next frame.
        m_shaking = true;
    }
}
