/*
 * Draws a translucent grid over the BoxCollider2D's area, centred on the object's position, while
 * it is selected in the editor. Vertical lines are xDistance apart and horizontal lines are
 * yDistance apart.
 */
using UnityEngine;

public class GridAlignable : MonoBehaviour {

    public float xDistance = 0.0625f;
    public float yDistance = 0.125f;

    void OnDrawGizmosSelected()
    {
        BoxCollider2D boxCollider;
        boxCollider = GetComponent<BoxCollider2D>();

        Vector3 cur = this.transform.position;

        Gizmos.color = new Color(1f, 1f, 1f, 0.5f);
        float halfwidth = boxCollider.size.x / 2;
        float halfheight = boxCollider.size.y / 2;

        // Non-positive spacing would never advance the loops, so the grid is skipped.
        if (xDistance > 0 && yDistance > 0)
        {
            // vertical
            for (float i = -halfwidth; i < halfwidth; i += xDistance)
            {
                // With the default 0.0625 spacing and a collider 1 wide, lines run from -0.5 in 16
                // steps; the strict < leaves out the right edge.
                Vector3 start = new Vector3(i, -halfheight);
                Vector3 end = new Vector3(i, halfheight);
                Gizmos.DrawLine(cur + start, cur + end);
            }

            // horizontal
            for (float i = -halfheight; i < halfheight; i += yDistance)
            {
                Vector3 start = new Vector3( halfwidth, i);
                Vector3 end = new Vector3( -halfwidth, i);
                Gizmos.DrawLine(cur + start, cur + end);
            }
        }
    }
}
