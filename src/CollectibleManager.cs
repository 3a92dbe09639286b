using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the character collectibles that bricks drop and applies their effects when collected.
/// It lives in the first scene and is kept across scenes (DontDestroyOnLoad component). The state
/// of the running level (effect timers, Smudge's saves, the analytics counters) is static and
/// cleared by ResetPowerUps when a level is reset.
/// </summary>
public class CollectibleManager : MonoBehaviour
{
    #region CONSTANTS
    /// <summary>
    /// Nick Nope reverses the controls this long; Player blinks his stars below 4 s and 2 s.
    /// </summary>
    private const float NICKNOPE_TIME = 6f;

    /// <summary>
    /// Fluffy guards for 10 s, 5 s more per Fluffy assist level.
    /// </summary>
    private const float FLUFFY_TIME = 10f;
    private const float FLUFFY_TIME_PER_LEVEL = 5f;

    /// <summary>
    /// Maggy's explosive ball lasts 5 s, 5 s more per Maggy assist level.
    /// </summary>
    private const float MAGGY_TIME = 5f;
    private const float MAGGY_TIME_PER_LEVEL = 5f;

    /// <summary>
    /// Candy paid for each member taken into the team.
    /// </summary>
    private const int DEFAULT_TEAM_MEMBER_COST = 50;

    /// <summary>
    /// Player shows this object while FluffyTime runs; Collectible checks the same name.
    /// </summary>
    private const string FLUFFY_NAME = "Fluffy";
    #endregion

    #region STATIC
    /// <summary>
    /// Saves Smudge still has to give; Saviour uses one per rescue.
    /// </summary>
    public static int Savior;

    /// <summary>
    /// Seconds of reversed controls left; Player counts it down.
    /// </summary>
    public static float NickNopeTime;

    /// <summary>
    /// Seconds of Fluffy's guard left; counted down here.
    /// </summary>
    public static float FluffyTime;

    /// <summary>
    /// Candy price of a team member, indexed by (int)Collectible.TYPE. Franklin and Angel map to
    /// NONE (index 0) and cost nothing; NICKNOPE (50) is the highest index a team button asks for.
    /// </summary>
    public static int[] TeamMemberCost = CreateTeamMemberCost();

    /// <summary>
    /// Seconds of Maggy's explosive ball left; the armed balls are disarmed when it runs out.
    /// </summary>
    private static float s_explosiveBallTime;

    private static int s_powerUpSpawned;
    private static int s_powerUpCollected;
    private static int s_powerDownSpawned;
    private static int s_powerDownCollected;

    /// <summary>
    /// Types collected in the running level, for SaveCollectiblesInfo.
    /// </summary>
    private static HashSet<Collectible.TYPE> s_collectedTypes = new HashSet<Collectible.TYPE>();

    public static CollectibleManager Instance { get; private set; }
    #endregion

    #region INSPECTOR
    /// <summary>
    /// One prefab per collectible type, each with a Collectible whose Type is set.
    /// </summary>
    [SerializeField]
    private Collectible[] m_collectiblePrefabs;
    #endregion

    /// <summary>
    /// Collectibles created and not destroyed yet.
    /// </summary>
    private List<GameObject> m_collectibles = new List<GameObject>();

    #region COUNTERS
    public int PowerUpSpawned
    {
        get { return s_powerUpSpawned; }
    }

    public int PowerUpCollected
    {
        get { return s_powerUpCollected; }
    }

    public int PowerDownSpawned
    {
        get { return s_powerDownSpawned; }
    }

    public int PowerDownCollected
    {
        get { return s_powerDownCollected; }
    }
    #endregion

    #region LIFE_CYCLE
    void Awake()
    {
        // A second manager destroys itself, so the kept one stays the singleton.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    /// <summary>
    /// Counts down Fluffy and the explosive ball in scaled time, so both stop while paused.
    /// </summary>
    void Update()
    {
        if (FluffyTime > 0)
        {
            FluffyTime -= Time.deltaTime;
            if (FluffyTime <= 0)
            {
                // Player shows Fluffy on a kick but never hides him.
                GameObject fluffy = GameObject.Find(FLUFFY_NAME);
                if (fluffy != null)
                {
                    fluffy.SetActive(false);
                }
            }
        }

        if (s_explosiveBallTime > 0)
        {
            s_explosiveBallTime -= Time.deltaTime;
            if (s_explosiveBallTime <= 0)
            {
                // An armed ball that fell meanwhile waits in the pool (or in the player's hands)
                // and would come back armed, so every ball is disarmed, not only those in play.
                foreach (Ball ball in Resources.FindObjectsOfTypeAll<Ball>())
                {
                    ball.GetComponentInChildren<Explosive>(true).enabled = false;
                }
            }
        }
    }
    #endregion

    #region POWER_UPS
    /// <summary>
    /// Clears every effect and counter of the level; called by LevelManager.ResetGame, also on the
    /// map.
    /// </summary>
    public static void ResetPowerUps()
    {
        Savior = 0;
        NickNopeTime = 0;
        FluffyTime = 0;
        s_explosiveBallTime = 0;
        Ball.CancelAllPowerUps();

        s_powerUpSpawned = 0;
        s_powerUpCollected = 0;
        s_powerDownSpawned = 0;
        s_powerDownCollected = 0;
        s_collectedTypes.Clear();
    }

    /// <summary>
    /// Jimmy gives a life. His drop chance grows when lives are lost (LevelManager.AddLives).
    /// </summary>
    public static void JimmyCollected()
    {
        Collected(Collectible.TYPE.JIMMY);
        LevelManager.Instance.AddLives(1);
    }

    /// <summary>
    /// Smudge saves the last falling ball once; Saviour reads his assist level for the combo.
    /// </summary>
    public static void SmudgeCollected()
    {
        Collected(Collectible.TYPE.SMUDGE);
        Savior++;
    }

    /// <summary>
    /// Maggy arms a ball: it blows up the bricks around every brick it hits until her time runs out.
    /// </summary>
    public static void MaggyCollected()
    {
        Collected(Collectible.TYPE.MAGGY);
        Ball.EnableExplosiveBall();
        s_explosiveBallTime = MAGGY_TIME + MAGGY_TIME_PER_LEVEL * (int)UserManager.PlayerInfo.Assists.Maggy;
    }

    /// <summary>
    /// Nick Nope, the power-down, reverses the controls for a while.
    /// </summary>
    public static void NickNopeCollected()
    {
        Collected(Collectible.TYPE.NICKNOPE);
        NickNopeTime = NICKNOPE_TIME;
    }

    /// <summary>
    /// Jeremiah adds one ball, one more per Jeremiah assist level; each copies the highest ball.
    /// </summary>
    public static void JeremiahCollected()
    {
        Collected(Collectible.TYPE.JEREMIAH);
        int balls = 1 + (int)UserManager.PlayerInfo.Assists.Jeremiah;
        for (int i = 0; i < balls; i++)
        {
            Ball.DuplicateBall();
        }
    }

    /// <summary>
    /// Fluffy guards while FluffyTime runs: Player shows him at the next kick.
    /// </summary>
    public static void FluffyCollected()
    {
        Collected(Collectible.TYPE.FLUFFY);
        FluffyTime = FLUFFY_TIME + FLUFFY_TIME_PER_LEVEL * (int)UserManager.PlayerInfo.Assists.Fluffy;
    }

    private static void Collected(Collectible.TYPE type)
    {
        if (type == Collectible.TYPE.NICKNOPE)
        {
            s_powerDownCollected++;
        }
        else
        {
            s_powerUpCollected++;
        }
        s_collectedTypes.Add(type);
    }

    private static int[] CreateTeamMemberCost()
    {
        int[] cost = new int[(int)Collectible.TYPE.NICKNOPE + 1];
        cost[(int)Collectible.TYPE.SMUDGE] = DEFAULT_TEAM_MEMBER_COST;
        cost[(int)Collectible.TYPE.MAGGY] = DEFAULT_TEAM_MEMBER_COST;
        cost[(int)Collectible.TYPE.JEREMIAH] = DEFAULT_TEAM_MEMBER_COST;
        cost[(int)Collectible.TYPE.FLUFFY] = DEFAULT_TEAM_MEMBER_COST;
        cost[(int)Collectible.TYPE.NICKNOPE] = DEFAULT_TEAM_MEMBER_COST;
        return cost;
    }
    #endregion

    #region COLLECTIBLES
    /// <summary>
    /// Instantiates the collectible for the type; the caller places it. RANDOM_TEAM draws from the
    /// team (which may give NONE) and RANDOM_POWERDOWN gives Nick Nope, the only power-down.
    /// Returns null for a type with no prefab, NONE included.
    /// </summary>
    public GameObject CreateCollectible(Collectible.TYPE type)
    {
        if (type == Collectible.TYPE.RANDOM_TEAM)
        {
            type = LevelManager.Instance.GetRandomTeamMember();
        }
        else if (type == Collectible.TYPE.RANDOM_POWERDOWN)
        {
            type = Collectible.TYPE.NICKNOPE;
        }

        for (int i = 0; i < m_collectiblePrefabs.Length; i++)
        {
            if (m_collectiblePrefabs[i].Type == type)
            {
                GameObject collectible = Instantiate(m_collectiblePrefabs[i]).gameObject;
                m_collectibles.Add(collectible);

                if (type == Collectible.TYPE.NICKNOPE)
                {
                    s_powerDownSpawned++;
                }
                else
                {
                    s_powerUpSpawned++;
                }
                return collectible;
            }
        }

        return null;
    }

    /// <summary>
    /// Called by Collectible.OnDestroy, whatever destroyed it.
    /// </summary>
    public void RemoveColectible(GameObject collectible)
    {
        m_collectibles.Remove(collectible);
    }

    /// <summary>
    /// Each destroyed collectible removes itself through RemoveColectible.
    /// </summary>
    public void DestroyAllCollectibles()
    {
        foreach (GameObject collectible in m_collectibles.ToArray())
        {
            Destroy(collectible);
        }
    }

    /// <summary>
    /// Marks the current level's collectible (LevelObject.collectible) as got when it was collected
    /// in this run. It runs after LevelManager.UpdateLevelsInfo, so it writes the saved entry in
    /// UserManager.WorldInfo, which the following save stores.
    /// </summary>
    public void SaveCollectiblesInfo()
    {
        LevelObject level = LevelManager.Instance.CurrentLevel();
        if (level == null || !s_collectedTypes.Contains(level.collectible))
        {
            return;
        }

        for (int i = 0; i < UserManager.WorldInfo.Levels.Length; i++)
        {
            if (UserManager.WorldInfo.Levels[i].ID == level.id)
            {
                UserManager.WorldInfo.Levels[i].GotCollectible = true;
                UserManager.WorldInfo.Levels[i].CollectibleID = (int)level.collectible;
                break;
            }
        }
    }
    #endregion

    #region TEAM
    /// <summary>
    /// The saved status of the character; types that are no character read as UNAVAILABLE.
    /// </summary>
    public t_CharacterStatus TeamMemberAvailability(Collectible.TYPE type)
    {
        switch (type)
        {
            case Collectible.TYPE.JIMMY:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.Jimmy;
            case Collectible.TYPE.SMUDGE:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.Smudge;
            case Collectible.TYPE.MAGGY:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.Maggy;
            case Collectible.TYPE.JEREMIAH:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.Jeremiah;
            case Collectible.TYPE.FLUFFY:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.Fluffy;
            case Collectible.TYPE.NICKNOPE:
                return (t_CharacterStatus)UserManager.PlayerInfo.Characters.NickNope;
            default:
                return t_CharacterStatus.UNAVAILABLE;
        }
    }

    /// <summary>
    /// Writes the character's status into the player info and saves. It is called by
    /// t_Characters.setAssistCharacterStatus, so it must not call that back.
    /// </summary>
    public void SetTeamMemberAvailability(Collectible.TYPE type, t_CharacterStatus status)
    {
        int value = (int)status;
        switch (type)
        {
            case Collectible.TYPE.JIMMY:
                UserManager.PlayerInfo.Characters.Jimmy = value;
                break;
            case Collectible.TYPE.SMUDGE:
                UserManager.PlayerInfo.Characters.Smudge = value;
                break;
            case Collectible.TYPE.MAGGY:
                UserManager.PlayerInfo.Characters.Maggy = value;
                break;
            case Collectible.TYPE.JEREMIAH:
                UserManager.PlayerInfo.Characters.Jeremiah = value;
                break;
            case Collectible.TYPE.FLUFFY:
                UserManager.PlayerInfo.Characters.Fluffy = value;
                break;
            case Collectible.TYPE.NICKNOPE:
                UserManager.PlayerInfo.Characters.NickNope = value;
                break;
        }

        UserManager.SaveGameInfo();
    }
    #endregion
}
