/*
 * Moves the comic camera between frame positions with a quadratic ease over ShiftTime seconds, and
 * makes a final move to EndX/EndY that ends the comic. MoveToNextFrame and MoveToEnd each set the
 * target and start the MoveCamera coroutine. That coroutine holds
 * ABController.Instance.CameraIsMoving true for its whole run, so the controller's event loop
 * pauses until the camera settles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ABCamera : MonoBehaviour {

    // SERIALIZED
    [SerializeField] public float ShiftTime;
    [SerializeField] public float StartX;
    [SerializeField] public float StartY;
    
    [SerializeField] public float EndX;
    [SerializeField] public float EndY;

    // PRIVATE
    private float targetX;
    private float targetY;
    private bool endingAnimation = false;

	void Awake () 
    {
	}
	
	void Start () 
    {
        
	}

    void Update()
    {

    }

    public void MoveToNextFrame(float X, float Y)
    {
        targetX = X;
        targetY = Y;
        StartCoroutine(MoveCamera());
    }

    public void MoveToEnd()
    {
        targetX = EndX;
        targetY = EndY;
        endingAnimation = true;
        StartCoroutine(MoveCamera());
    }

    /// <summary>
    /// Eases from the position held at start toward the target; when ShiftTime is 0 or the camera
    /// is already on target, it jumps straight there. The loop stops once the timer passes
    /// ShiftTime, so the last assignment snaps exactly to the target x and y and keeps z. Only
    /// after that does it clear CameraIsMoving and, for the ending move, call EndComic.
    /// </summary>
    IEnumerator MoveCamera()
    {
        ABController.Instance.CameraIsMoving = true;
        Vector3 originalPosition = transform.localPosition;
        if (ShiftTime != 0)
        {
            if (targetX != originalPosition.x || targetY != originalPosition.y)
            {
                float timer = 0;
                while (timer < ShiftTime)
                {
                    float xShift = (float)AuthenticMotion.Ease(timer, 0, targetX - originalPosition.x, ShiftTime, EaseType.QUADRATIC);
                    float yShift = (float)AuthenticMotion.Ease(timer, 0, targetY - originalPosition.y, ShiftTime, EaseType.QUADRATIC);
                    transform.localPosition = originalPosition + new Vector3(xShift, yShift, 0);
                    // Unscaled time keeps the move running at the same speed whatever
                    // Time.timeScale is.
                    timer += Time.unscaledDeltaTime;
                    yield return null;
                }
            }
        }
        transform.localPosition = originalPosition + new Vector3(targetX - originalPosition.x, targetY - originalPosition.y, 0);
        ABController.Instance.CameraIsMoving = false;
        if (endingAnimation)
        {
            ABController.Instance.EndComic();
        }
    }
}
