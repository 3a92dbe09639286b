/*
 * Picks a star sprite for the map level on the parent: index 0 for a locked or missing level, 1
 * when unlocked, plus one for each star won. Up to five sprites can be needed. The true flag on
 * Obsolete makes any use of the type a compile error.
 */
using UnityEngine;

[System.Obsolete( "Deprecated Class, previously used on level menu. There is no StarDisplay on the map anymore", true )]
public class StarDisplay : MonoBehaviour 
{
    [SerializeField]
    Sprite[]        starSprites;
    SpriteRenderer  renderer;

    LevelObject     level;

    void Start()
    {
        renderer = gameObject.GetComponent< SpriteRenderer >();

		MapLevel mapLevel = transform.parent.gameObject.GetComponent<MapLevel>();
        level = mapLevel.Level;

        int starId = 0;

        if (level != null)
        {
            if (!level.IsLocked())
            {
                starId = 1;
            }

            if (level.levelInfo.GotStar01)
            {
                starId++;
            }

            if (level.levelInfo.GotStar02)
            {
                starId++;
            }

            if (level.levelInfo.GotStar03)
            {
                starId++;
            }
        }

        renderer.sprite = starSprites[starId];
    }

}
