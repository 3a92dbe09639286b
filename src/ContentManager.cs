/*
 * Copies the current level's background and level sprites onto two scene renderers once at start.
 * A renderer keeps its existing sprite when there is no level or that sprite is missing.
 */
using UnityEngine;

public class ContentManager : MonoBehaviour
{
    LevelObject currentLevel;
    [SerializeField] SpriteRenderer backgroundRenderer;
    [SerializeField] SpriteRenderer levelRenderer;

    // Use this for initialization
    void Start()
    {
        currentLevel = LevelManager.Instance.CurrentLevel();

        if (currentLevel && currentLevel.bgSprite)
        {
            backgroundRenderer.sprite = currentLevel.bgSprite;
        }

        if (currentLevel && currentLevel.levelSprite)
        {
            levelRenderer.sprite = currentLevel.levelSprite;
        }
    }
}
