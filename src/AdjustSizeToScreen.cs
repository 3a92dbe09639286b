/*
 * Stretches this object's sprite to fill the main orthographic camera's view, recomputing only
 * when the screen size changes. Without a SpriteRenderer nothing happens.
 */
using UnityEngine;

public class AdjustSizeToScreen : MonoBehaviour
{
    private Vector2 screenOldSize;

    void LateUpdate()
    {
        if (screenOldSize.x != Screen.width || screenOldSize.y != Screen.height)
        {
            ResizeSpriteToScreen();

            screenOldSize.x = Screen.width;
            screenOldSize.y = Screen.height;
        }
    }

    private void ResizeSpriteToScreen()
    {
        var sr = GetComponent<SpriteRenderer>();
        if (sr == null)
            return;

        transform.localScale = new Vector3(1, 1, 1);

        var width = sr.sprite.bounds.size.x;
        var height = sr.sprite.bounds.size.y;

        var worldScreenHeight = Camera.main.orthographicSize * 2f;
        // Example: orthographicSize 5 on a 1920x1080 screen gives a view 10 units high and about
        // 17.78 wide, so a sprite 2 units wide gets an x scale of about 8.89.
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        var ts = transform.localScale;
        ts.x = worldScreenWidth / width;
        ts.y = worldScreenHeight / height;
        transform.localScale = ts;

        var tp = transform.position;
        // The world position is set to half the view's width and height.
        tp.x = worldScreenWidth / 2f;
        tp.y = worldScreenHeight / 2f;
        transform.position = tp;


    }
}
