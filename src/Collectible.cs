/*
 * A pickup that, when touched, clicked or hit by a trigger while the game is not paused, reports
 * its type to the player, adds score and tells the collectible manager. Depending on the manager's
 * tutorial status it may also show a tutorial, and then it destroys itself. It also destroys
 * itself when it leaves the view or when the level manager raises its game-ended event, which it
 * listens to only while enabled. On destruction it removes itself from the collectible manager.
 */
using UnityEngine;
using System;

public class Collectible : MonoBehaviour
{
    /// <summary>
    /// Score added by each team-member pickup (JIMMY, SMUDGE, MAGGY, JEREMIAH, FLUFFY); NICKNOPE
    /// adds the larger cost below instead.
    /// </summary>
    private const int DEFAULT_POWERUP_COST = 10;
    private const int NICKNOPE_POWERUP_COST = 50;
    /// <summary>
    /// Unlisted values continue from the previous one: SMUDGE to FLUFFY are 2 to 5, and PLAN_2_2 is
    /// 2002. Only the five team members and NICKNOPE add score in Collected; other types only reach
    /// GotPowerUp before the object is destroyed.
    /// </summary>
    public enum TYPE
    {
        NONE = 0,
        JIMMY = 1,
        SMUDGE,
        MAGGY,
        JEREMIAH,
        FLUFFY,
        RANDOM_POWERUP = 49,
        NICKNOPE = 50,
        RANDOM_POWERDOWN = 99,
        RANDOM_TEAM = 100,
        RANDOM = 101,
        PLAN_1_1 = 1001, PLAN_1_2, PLAN_1_3,
        PLAN_2_1 = 2001, PLAN_2_2, PLAN_2_3,
        PLAN_3_1 = 3001, PLAN_3_2, PLAN_3_3,
        PLAN_4_1 = 4001, PLAN_4_2, PLAN_4_3,
        PLAN_5_1 = 5001, PLAN_5_2, PLAN_5_3,
        PLAN_LAST = 5999
    };

    public TYPE Type
    {
        get { return type; }
        set { type = value; }
    }

    [SerializeField]
    private AudioSource CollectSound;

    [SerializeField]
    private TYPE type = TYPE.NONE;
    // Update is called once per frame
    private void Update()
    {
        int fingerCount = Input.touches.Length;
        // Only the first touch that lands on this object counts, and the loop stops there even
        // when paused, so one frame never collects twice.
        for (int i = 0; i < fingerCount; i++)
        {
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
            // Vector2 is the same as Vector3 except it only has x and y coordinates
            // So we have to convert our touch position to Vector2:
            Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);

            // The world point's z is dropped; the object is hit when the collider found at that 2D
            // point is this object's own.
            if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos))
            {
                if (!TimeManager.Instance.IsPaused)
                {
                    Collected();
                }
                break;
            }
        }
    }

    void OnEnable()
    {
        LevelManager.Instance.GameEnded += new LevelManager.GameEndedDelegate(GameEnd);
    }

    void OnDisable()
    {
        // Removal works with a fresh delegate because delegates compare equal by target and
        // method.
        LevelManager.Instance.GameEnded -= new LevelManager.GameEndedDelegate(GameEnd);
    }

    void GameEnd(bool hasWon)
    {
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        // A touch also presses the mouse; Update takes the touch in the same frame.
        if (!TimeManager.Instance.IsPaused && Input.touchCount == 0)
        {
            Collected();
        }
    }

    void OnMouseClick()
    {
        if (!TimeManager.Instance.IsPaused)
        {
            Collected();
        }
    }

    void OnBecameInvisible()
    {
        // Once no camera renders the pickup, it is removed, which also triggers the manager
        // cleanup in OnDestroy.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        CollectibleManager.Instance.RemoveColectible(gameObject);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!TimeManager.Instance.IsPaused)
        {
            // While FluffyTime is negative any trigger collects; otherwise every collider except
            // one named "Fluffy" does.
            if ((CollectibleManager.FluffyTime < 0) || (collider.gameObject.name != "Fluffy"))
            {
                Collected();
            }
        }
    }

    void Collected()
    {
        // Every type is reported here, including NONE and the plan and random values, before any
        // score is added.
        Player.Instance.GotPowerUp(type);

        // For example NICKNOPE adds 50 to the score and JIMMY adds 10; types without a case add
        // nothing.
        switch (type)
        {
            case TYPE.NONE:
                break;
            case TYPE.JIMMY:
                LevelManager.Instance.Score += DEFAULT_POWERUP_COST;
                CollectibleManager.JimmyCollected();
                break;
            case TYPE.SMUDGE:
                LevelManager.Instance.Score += DEFAULT_POWERUP_COST;
                CollectibleManager.SmudgeCollected();
                break;
            case TYPE.MAGGY:
                LevelManager.Instance.Score += DEFAULT_POWERUP_COST;
                CollectibleManager.MaggyCollected();
                break;
            case TYPE.NICKNOPE:
                LevelManager.Instance.Score += NICKNOPE_POWERUP_COST;
                CollectibleManager.NickNopeCollected();
                break;
            case TYPE.JEREMIAH:
                LevelManager.Instance.Score += DEFAULT_POWERUP_COST;
                CollectibleManager.JeremiahCollected();
                break;
            case TYPE.FLUFFY:
                LevelManager.Instance.Score += DEFAULT_POWERUP_COST;
                CollectibleManager.FluffyCollected();
                break;
        }

        // JIMMY, and any type without a case below, passes NONE to ShowTutorial.
        if (CollectibleManager.Instance.TeamMemberAvailability(type) == t_CharacterStatus.TUTORIAL_ON)
        {
            TutorialManagerUI.Type tutorialType = TutorialManagerUI.Type.NONE;
            switch (type)
            {
                case TYPE.FLUFFY:
                    {
                        tutorialType = TutorialManagerUI.Type.FLUFFY;
                    }
                    break;
                case TYPE.JEREMIAH:
                    {
                        tutorialType = TutorialManagerUI.Type.JEREMIAH;
                    }
                    break;
                case TYPE.JIMMY:
                    {
                        tutorialType = TutorialManagerUI.Type.NONE;
                    }
                    break;
                case TYPE.MAGGY:
                    {
                        tutorialType = TutorialManagerUI.Type.MAGGY;
                    }
                    break;
                case TYPE.NICKNOPE:
                    {
                        tutorialType = TutorialManagerUI.Type.NICKNOPE;
                    }
                    break;
                case TYPE.SMUDGE:
                    {
                        tutorialType = TutorialManagerUI.Type.SMUDGE;
                    }
                    break;
            }

            TutorialManagerUI.Instance.ShowTutorial(tutorialType);
        }

        // The pickup is destroyed whatever its type, after score and tutorial handling.
        Destroy(gameObject);
    }
}
