/*
 * Scrolls the map object by dragging with the chosen mouse button or by touch, clamping its
 * position between minPos and maxPos and shifting its BoxCollider2D offset back so the collider
 * stays put in the world. Update gathers this frame's drag distance, ignoring input while the
 * overlay is visible or over the visible side frame, and ScrollMap applies it when an axis is
 * enabled or the drag passes a screen-scaled threshold. Start scales minPos.y by the camera size
 * and jumps to the last played level.
 */
using System;
using UnityEngine;

[Obsolete("Deprecated Class, previously used on level menu")]
public class ScrollableMap : MonoBehaviour
{
    [SerializeField] private bool isVerticalScrolable;
    [SerializeField] private bool isHorizontalScrollable;
    [SerializeField] private MouseButton buttonToScroll;
    [SerializeField] private BoxCollider2D collider;
    [SerializeField] private Vector3 minPos;
    [SerializeField] private Vector3 maxPos;
    [SerializeField] [Range(0f, 1f)] private float maxNonScrollMovement;
    [SerializeField] private MenuInStageSelect menuLevelSideFrame;

    protected float aggregatedMouseMovement;
    private bool isMousePressed;
    private bool ignoringMouseTrap;
    private float sizeMultiplier;
    private Vector3 mouseOldPos = Vector3.zero;
    /// <summary>
    /// Scales thresholds to screen height: at 1080 pixels it is 10.8, so the drag test needs more
    /// than 108 pixels of vertical movement.
    /// </summary>
    protected float TouchAreaMultiplier = Screen.height * 0.01f;//If we have an high resolution, we need to higher the TouchAreaMultiplier a lot

    /// <summary>
    /// Static, so other code can read whether the map scrolled on its last Update; Start and
    /// ResetMouseAndTouchState clear it.
    /// </summary>
    public static bool isScrolling = false;

    // Use this for initialization
    void Start()
    {
        isScrolling = false;
        aggregatedMouseMovement = 0;
        collider = GetComponent<BoxCollider2D>();
        // Converts by camera size: an orthographic size of 5 gives 0.4.
        sizeMultiplier = 2f / Camera.main.orthographicSize;

        // Only the lower vertical limit is scaled; maxPos and minPos.x stay as set in the
        // inspector.
        minPos.y *= sizeMultiplier;
        
        ScrollToLevel(LevelManager.Instance.lastPlayedLevel);
    }
    public void Update()
    {
        if (Input.GetMouseButtonDown((int)buttonToScroll))
        {
            // A press that begins under the overlay is trapped, so its release leaves
            // isMousePressed unchanged.
            if (Overlay.isVisible) {
                ignoringMouseTrap = true;
            } else {
                ignoringMouseTrap = false;
                isMousePressed = true;
                mouseOldPos = Input.mousePosition;
            }
        } else if (Input.GetMouseButtonUp((int)buttonToScroll)) {
                if (!ignoringMouseTrap) {
                isMousePressed = false;
                }
            ignoringMouseTrap = false;
        }
        if (Overlay.isVisible) {
            return;
        }
        // With no touch and no held button the movement measure resets and nothing scrolls.
        if (Input.touchCount == 0 && !isMousePressed)
        {
            aggregatedMouseMovement = 0;
            return;
        }

        Vector2 distance = new Vector3(0, 0, 0);
        // Touches over the visible side frame add nothing; the others' deltas are summed, and
        // aggregatedMouseMovement becomes the absolute vertical part of that running sum.
        foreach (Touch touch in Input.touches)
        {
            if (!menuLevelSideFrame.IsVisible || 
                !menuLevelSideFrame.GetComponent<Collider2D>().OverlapPoint(Camera.main.ScreenToWorldPoint(touch.position)))
            {
                distance += touch.deltaPosition;
            }
            aggregatedMouseMovement = Mathf.Abs(distance.y);
        }

        // A mouse drag replaces the touch distance with the movement since the last recorded
        // position, unless the pointer is over the visible side frame.
        if (isMousePressed && Input.mousePosition != mouseOldPos)
        {
            if (!menuLevelSideFrame.IsVisible || 
                !menuLevelSideFrame.GetComponent<Collider2D>().OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
            {
            distance = (Input.mousePosition - mouseOldPos);

            aggregatedMouseMovement = Mathf.Abs(distance.y);
            mouseOldPos = Input.mousePosition;
            }
        }

        // Scrolls when an enabled axis moved at all, or when vertical movement passes ten times
        // TouchAreaMultiplier and the drag is at least maxNonScrollMovement times it.
        if ((isHorizontalScrollable && Mathf.Abs(distance.x) > Mathf.Epsilon) ||
            (isVerticalScrolable && Mathf.Abs(distance.y) > Mathf.Epsilon) ||
            (aggregatedMouseMovement > 10 * TouchAreaMultiplier && !ignoringMouseTrap && distance.magnitude >= maxNonScrollMovement * TouchAreaMultiplier))
        {
            isScrolling = true;
            ScrollMap(distance);
        }
        else
        {
            isScrolling = false;
            return;
        }
    }

    private void ScrollMap(Vector3 distance)
    {
        // The screen delta is converted as the difference of two points, so the camera's world
        // offset cancels out.
        Vector3 worldDistance = Camera.main.ScreenToWorldPoint(distance) - Camera.main.ScreenToWorldPoint(Vector3.zero);

        Vector3 mapPositionBeforeScroll = transform.position;//Map position before applying the scroll

        /*
         * We decide to lock the camera between some especific positions: upper limit and down limit
         * Up to us configure upper/downer limits as we wish.
         * 
        */

        //Clamping horitzontal movement
        if (isHorizontalScrollable) {
            mapPositionBeforeScroll.x += worldDistance.x;
            // Each enabled axis is moved and then clamped, so a drag past a limit stops at that
            // limit.
            mapPositionBeforeScroll.x = Mathf.Clamp(mapPositionBeforeScroll.x, minPos.x, maxPos.x);
        }
        //Clamping vertical movement
        if (isVerticalScrolable) {
            mapPositionBeforeScroll.y += worldDistance.y;
            mapPositionBeforeScroll.y = Mathf.Clamp(mapPositionBeforeScroll.y, minPos.y, maxPos.y);
        }
        //Calculating the new position a new position of the collider
        Vector2 collOffset = collider.offset;
        // The offset moves opposite to the map: a map rising 0.5 lowers the offset by 0.5, leaving
        // the collider where it was in the world.
        collOffset.x -= mapPositionBeforeScroll.x - transform.position.x;
        collOffset.y -= mapPositionBeforeScroll.y - transform.position.y;
        //Overwritting new collider position to itself
        collider.offset = collOffset;
        //Setting new gameobject position with the clamped new position
        transform.position = mapPositionBeforeScroll;

    }

    /// <summary>
    /// Clears the drag state so the next Update starts fresh; ignoringMouseTrap and
    /// aggregatedMouseMovement are kept.
    /// </summary>
    public void ResetMouseAndTouchState() {
        isScrolling = false;
        mouseOldPos = Vector3.zero;
        isMousePressed = false;
    }

    public void ScrollToLevel(int levelID)
    {
        Debug.Log("[ScrollableMap] Scroll to level: " + levelID);

        // Without a LevelList child, position stays the map's own position.
        LevelList list = GetComponentInChildren<LevelList>();
        Vector3 position = transform.position;
        if (list) {
            position = list.GetPosition(levelID);
            Debug.Log("[ScrollableMap] On position " + position);
        }

        // A zero position means no scroll at all.
        if (position != Vector3.zero) {
            // Worked example: a level at y 1 with multiplier 0.4 gives (4 - 1) * 0.4 = 1.2.
            Vector3 scrollTo = new Vector3(transform.position.x, (4f - position.y) * sizeMultiplier, transform.position.z);
            if (scrollTo.y > maxPos.y) {
                // Out of range, the whole vector, x and z included, is replaced by the limit.
                scrollTo = maxPos;
            }else if(scrollTo.y < minPos.y) {
                scrollTo = minPos;
            }
            transform.position = scrollTo;
        }
    }
}
