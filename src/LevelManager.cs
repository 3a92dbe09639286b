/*
 * Singleton that owns the level dictionary and the state of the current play. GetLevelsInfo builds
 * the dictionary from the world assets and then lays the saved t_Level records over it. ResetGame
 * clears score, combo, lives lost and time before a play. AddPoints, IncreaseCombo and AddLives
 * change that state while the play runs. LevelCompleted or LoseGame then ends the play.
 * LevelCompleted turns the final numbers into a stored score, stars and a candy reward, unlocks
 * the next levels and saves through UserManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LevelManager : MonoBehaviour 
{      
    /// <summary>
    /// Used as the die size in GetRandomTeamMember and as the cycle length in
    /// IsTeamPowerUPAvailableForNextBrick.
    /// </summary>
    public static int maxTeamMembers = 4;

    public delegate void GameEndedDelegate(bool hasWon);

    /// <summary>
    /// LEVEL starts at 1, so KICKS is 2, INFINITE is 3 and TUTORIAL is 4. LevelCompleted only
    /// checks for TUTORIAL.
    /// </summary>
    public enum MODE
    {
        LEVEL = 1,
        KICKS,
        INFINITE,
        TUTORIAL
    }

    [SerializeField]
    private List<WorldObject> worlds;

    [SerializeField]
    private AudioSource[] BrickAudioMultiplier;

    [SerializeField]
    private AudioSource BrickExplosionAudio;

    [SerializeField]
    private AudioSourceTemplate LoseBallSound;

    [SerializeField]
    private ScoreExplosion[]   MultiplierAnimations;

    [SerializeField]
    private ScoreExplosion     MaximumAnimation;

    [SerializeField]
    private LevelObject editorTestLevel;

    /// <summary>
    /// Keyed by LevelObject.id. Awake creates it empty and GetLevelsInfo fills it.
    /// </summary>
    private Dictionary<int, LevelObject> levels;

    private bool _debugGui;
    private AudioSource m_audioSource;
    private bool m_haveJimmyReward;
    private static int s_jimmySpawnChance;
    private int currentLevelID;
    /// <summary>
    /// Only the single-id SetCurrentLevel updates this; the world and level overload does not.
    /// </summary>
    public int lastPlayedLevel;

    [SerializeField]
    private List<Collectible.TYPE> team;
    /// <summary>
    /// A counter that goes up on each IsTeamPowerUPAvailableForNextBrick call. ResetGame sets it
    /// back to 0.
    /// </summary>
    private int teamPowerUpAvailable;
    private int _biggestCombo;
    private int _lives;
    private int _livesLost;
    private float _timeElapsed;
    private int _streak;
    private int _combo;
    private int _kicks;
    private int _blocksBroken;
    private float _score;
    /// <summary>
    /// Holds the time penalty plus the life bonus of the last completed play.
    /// </summary>
    private int BonusScore;
    private bool _hasWon;
    private bool _isFinished;
    private bool _hasStarted;

    [SerializeField]
    private int KicksInTutorial = 5;
    /// <summary>
    /// Exclusive upper bound of the die rolled in ResetGame. With 1000 here and a JimmySpawnChance
    /// of 50, rolls 0 to 49 of 0 to 999 win, which is 5%.
    /// </summary>
    [SerializeField]
    private int m_jimmyDice = 1000;
    /// <summary>
    /// Added to the player's JimmySpawnChance on the first life lost in a play, and when a level is
    /// completed without losing a life.
    /// </summary>
    [SerializeField]
    private int m_jimmyDiceChanceIncrease = 50;

    /// <summary>
    /// This and _gravity are set back to these same values in ResetGame.
    /// </summary>
    private float _ballImpulse = 30f;
    private float _gravity = -10f;
    /// <summary>
    /// Caps the combo count used as the multiplier in AddPoints.
    /// </summary>
    private int COMBO_MAX = 10;
    /// <summary>
    /// ResetGame sets this from LevelObject.GetBrickValue. It is the base number of points per
    /// brick.
    /// </summary>
    private int brickValue = 1;

    [SerializeField]
    public float COMBO_MULTIPLIER_DEFAULT = 1f;
    [SerializeField]
    public float TIME_MULTIPLIER_DEFAULT = 1f;
    /// <summary>
    /// Points given for each remaining life in LevelCompleted.
    /// </summary>
    [SerializeField]
    public float LIFE_MULTIPLIER_DEFAULT = 100f;
    [SerializeField]
    public int FIRST_STAR_CANDY_REWARD = 1;
    [SerializeField]
    public int SECOND_STAR_CANDY_REWARD = 2;
    [SerializeField]
    public int THIRD_STAR_CANDY_REWARD = 3;
    /// <summary>
    /// Scales each star's candy reward. With the defaults, the first star gives 1 * 5 = 5 candy and
    /// the third gives 3 * 5 = 15.
    /// </summary>
    [SerializeField]
    public int STAR_CANDY_REWARD_MULTIPLIER = 5;

    private float _comboMultiplier = 1f;
    private float scoreMultiplierStep = 0.1f;

    public string CurrentStage { get; set; }

    /// <summary>
    /// Returns null when the current id is not in the dictionary, for example before GetLevelsInfo
    /// has run.
    /// </summary>
    public LevelObject CurrentLevel()
    {
        if (levels.ContainsKey(currentLevelID))
            return levels[currentLevelID];

        return null;
    }

    public void SetCurrentLevel( int levelID)
    {
        currentLevelID = levelID;
        lastPlayedLevel = currentLevelID;
    }
    
    public LevelObject GetLevel(int levelID)
    {
        if ( levels.ContainsKey( levelID ) )
        {
            return levels[ levelID ];
        }

        return null;       
    }

    /// <summary>
    /// Indexes the worlds list and that world's levels list directly, so numbers out of range throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public LevelObject GetLevel(int worldNumber, int levelNumber)
    {
        Debug.Log("Get Level (" + worldNumber + "," + levelNumber);
        int levelID = worlds[worldNumber].levels[levelNumber].id;

        if ( levels.ContainsKey( levelID ) )
        {
            return levels[ levelID ];
        }

        return null;
    }

    /// <summary>
    /// Final score counted without the time bonus.
    /// </summary>
    public int RawScore { get; private set; }

    /// <summary>
    /// Final score including the time bonus, and without the lives bonus.
    /// </summary>
    public int ScoreWithTimer { get; private set; }

    /// <summary>
    /// Final score including the time bonus and lives bonus.
    /// </summary>
    public int TotalScore { get; private set; }

    /// <summary>
    /// Number of stars earned on the last play on this stage. This is not a rating for the stage and cannot be used for grading stages.
    /// </summary>
    public int NumberOfStarsThisPlay { get; private set; }

    /// <summary>
    /// Takes the id from the world assets. lastPlayedLevel is left unchanged.
    /// </summary>
    public void SetCurrentLevel( int worldNumber, int levelNumber )
    {
        currentLevelID = worlds[worldNumber].levels[levelNumber].id;
    }

    public delegate void GeneralDelegate();

    private static LevelManager _instance = null;
    /// <summary>
    /// Set by the first Awake that runs. Later instances destroy themselves.
    /// </summary>
    public static LevelManager Instance
    {
        get
        {
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// Called with the result by LoseGame and LevelCompleted. ResetGame sets it to null, so
    /// handlers must be added again after each reset.
    /// </summary>
    public GameEndedDelegate    GameEnded;

    /// <summary>
    /// Starts as an empty delegate, so AddLives can call it with no null check.
    /// </summary>
    public GeneralDelegate BeforeGameEnd = delegate() { };

    /// <summary>
    /// Raised at the end of ResetGame, after the reset state has been saved.
    /// </summary>
    public static UnityEngine.Events.UnityAction	OnResetGame;

    /// <summary>
    /// Raised with the new value on every assignment to Lives, even when the value does not change.
    /// </summary>
    public static UnityEngine.Events.UnityAction<int>	OnLivesAmountChanged;

    /// <summary>
    /// A second instance destroys its own GameObject and returns before creating a dictionary.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        
        Instance = this;

        levels = new Dictionary<int, LevelObject>();     
    }

    /// <summary>
    /// The dictionary must be filled here before anything looks up levels. The SFX source made from
    /// LoseBallSound is kept and played in AddLives when a life is lost.
    /// </summary>
    void Start()
    {
        GetLevelsInfo();
        m_audioSource = AudioManager.Instance.InstantiateSFX(LoseBallSound, gameObject);
        LoseBallSound = null;
    }

    /// <summary>
    /// Time only counts while HasStarted is true. IsGameFinished is not checked here.
    /// </summary>
    void Update()
    {
        if (_hasStarted)
            TimeElapsed += Time.deltaTime;
    }

    public void SoundBrickExplosion()
    {
        if (BrickExplosionAudio != null)
        {
            BrickExplosionAudio.Play();
        }
    }
    
    /// <summary>
    /// Each world's levels start from LOCKED defaults with score 0 and time 0, and their ids are
    /// copied in. Saved records with a matching ID then replace those defaults, and saved records
    /// with unknown IDs are ignored. Null level entries are skipped. A duplicate id empties the
    /// dictionary and throws.
    /// </summary>
    public void GetLevelsInfo()
    {
        levels.Clear();
      
        foreach (WorldObject world in worlds)
        {
            // Links each world back to this manager before its levels are read.
            world.levelManager = this;

            t_Level defaultLevelInfo = new t_Level();
            defaultLevelInfo.GotCollectible = false;
            defaultLevelInfo.GotStar01 = false;
            defaultLevelInfo.GotStar02 = false;
            defaultLevelInfo.GotStar03 = false;
            defaultLevelInfo.ID = 0;
            defaultLevelInfo.Score = 0;
            defaultLevelInfo.Status = (int)t_LevelStatus.LOCKED;
            defaultLevelInfo.Time = 0;

            foreach (LevelObject level in world.levels)
            {
                
                if (level == null)
                    continue;

                if ( levels.ContainsKey( level.id ) )
                {
                    levels.Clear();
                    Debug.LogError("ERROR: Duplicate Level ID found. Cannot build level dictionary.");
                    throw new UnityException("ERROR: Duplicate Level ID found. Cannot build level dictionary.");
                }    
  
                levels.Add( level.id, level );
                level.levelInfo = defaultLevelInfo;
                level.levelInfo.ID = level.id;
                level.world = world;
            }   
        }

        // With nothing saved, every level keeps the LOCKED defaults set above.
        if (UserManager.WorldInfo.Levels == null || UserManager.WorldInfo.Levels.Length == 0)
        {
            Debug.LogWarning("NO WORLDINFO LEVELS");
            return;
        }

        foreach (t_Level level in UserManager.WorldInfo.Levels)
        {
            if ( levels.ContainsKey( level.ID ) )
            {
                levels[level.ID].levelInfo = level;
            }
        }
    }

    /// <summary>
    /// Marks the play as lost, tells GameEnded, reports analytics with the current level's name and
    /// value, then saves.
    /// </summary>
    public void LoseGame()
    {
        IsGameFinished = true;
        HasWon = false;

        GameEnded(HasWon);      

        UnityAnalyticsCustomEvents.LostLevel((int)TimeElapsed,
                                            CurrentStage + " " + CurrentLevel().LevelAssetName,
                                            CurrentLevel().levelValue,
                                            _livesLost,
                                            MaxCombo,
                                            CollectibleManager.Instance.PowerDownCollected,
                                            CollectibleManager.Instance.PowerDownSpawned,
                                            CollectibleManager.Instance.PowerUpCollected,
                                            CollectibleManager.Instance.PowerUpSpawned,
                                            Score);

        UserManager.SaveGameInfo(); // DO NOT DELETE THIS!
    }

    /// <summary>
    /// Reports the quit with the same fields as LoseGame. It does not change IsGameFinished or
    /// HasWon.
    /// </summary>
    public void LevelQuit()
    {
        UnityAnalyticsCustomEvents.LevelQuit((int)TimeElapsed,
                                                CurrentStage + " " + CurrentLevel().LevelAssetName,
                                                CurrentLevel().levelValue,
                                                _livesLost,
                                                MaxCombo,
                                                CollectibleManager.Instance.PowerDownCollected,
                                                CollectibleManager.Instance.PowerDownSpawned,
                                                CollectibleManager.Instance.PowerUpCollected,
                                                CollectibleManager.Instance.PowerUpSpawned,
                                                Score);

        // Lives are handed back once the lives lost are reported, but the Lives value itself is
        // left as it was.
        Instance.RefundRemainingLives();
    }

    /// <summary>
    /// Finishes a won play. The final score is worked out as follows. Take RawScore 1000,
    /// TimeElapsed 62.7, a time multiplier of 1, 2 lives left and a life multiplier of 100.
    /// BonusScore = (int)(-62.7) = -62, so ScoreWithTimer = 938. BonusScore then becomes -62 + 200
    /// = 138, so TotalScore and the stored Score are both 1138. Stars, candy, unlocks, analytics
    /// and the save all follow from that stored Score.
    /// </summary>
    public void LevelCompleted()
    {
        IsGameFinished  = true;
        HasWon          = true;

        LevelObject cur_level = CurrentLevel();
        
        if (cur_level != null)
        {
            UnityAnalyticsCustomEvents.RefundLevelLives(Instance.CurrentStage + " " + Instance.CurrentLevel().LevelAssetName,
                                                        cur_level.levelValue,
                                                        Lives,
                                                        Score);
               
            cur_level.levelInfo.Status = (int)t_LevelStatus.COMPLETED;

            for ( int nextLevelIndex = 0; nextLevelIndex < cur_level.nextLevels.Count; ++nextLevelIndex )
            {
                LevelObject nextLevel = cur_level.nextLevels[ nextLevelIndex ];

                // A status of 0 is treated as LOCKED. Next levels that are already UNLOCKING,
                // UNLOCKED or COMPLETED keep their status.
                if ( nextLevel.levelInfo.Status == (int)t_LevelStatus.LOCKED || nextLevel.levelInfo.Status == 0 )
                {
                    nextLevel.levelInfo.Status = (int)t_LevelStatus.UNLOCKING;
                    levels[ nextLevel.id ].levelInfo = nextLevel.levelInfo;
                }
            }

            cur_level.levelInfo.RawScore = Score;
            RawScore = Score;
            cur_level.levelInfo.NumberOfTimesPlayed ++;
            // The cast truncates toward zero, so 62.7 seconds costs 62 points.
            BonusScore = (int)( -TimeElapsed * TIME_MULTIPLIER_DEFAULT );
            ScoreWithTimer = RawScore + BonusScore;
            BonusScore += (int)( Lives * LIFE_MULTIPLIER_DEFAULT );
            TotalScore = RawScore + BonusScore;
            cur_level.levelInfo.Time = (int)TimeElapsed;
            cur_level.levelInfo.Score = cur_level.levelInfo.RawScore + BonusScore;

            // Stored stars are nested, so star two needs the first threshold met as well. They are
            // only ever set to true, so a worse replay keeps the stars already won.
            if (cur_level.levelInfo.Score >= cur_level.levelValue)
            {
                cur_level.levelInfo.GotStar01 = true;
            
                if ( cur_level.levelInfo.Score >= cur_level.starScore2 )
                {
                    cur_level.levelInfo.GotStar02 = true;

                    if ( cur_level.levelInfo.Score >= cur_level.starScore3 )
                    {
                        cur_level.levelInfo.GotStar03 = true;
                    }
                }
            }

            // Integer division gives 1138 / 10 = 113. Max stops a negative score, which a long
            // time penalty can cause, from giving a negative reward.
            var levelCandyReward = Mathf.Max( cur_level.levelInfo.Score / 10, 0 ); // Default level reward

            // The count for this play uses >= as the stored stars do, so a score exactly on a
            // threshold counts here too.
            if (cur_level.levelInfo.Score >= cur_level.levelValue)
                NumberOfStarsThisPlay++;

            if (cur_level.levelInfo.Score >= cur_level.starScore2)
                NumberOfStarsThisPlay++;

            if (cur_level.levelInfo.Score >= cur_level.starScore3)
                NumberOfStarsThisPlay++;

            // Candy is given only for stars beyond the best count saved so far. The new stars are
            // taken to be the highest ones. For example, going from 1 saved star to 3 stars gives
            // diff 2, so stars two and three pay (2 + 3) * 5 = 25 candy.
            if (NumberOfStarsThisPlay > cur_level.levelInfo.TotalStarsCollected)
            {
                var diff = NumberOfStarsThisPlay - cur_level.levelInfo.TotalStarsCollected;
                cur_level.levelInfo.TotalStarsCollected = NumberOfStarsThisPlay;
                bool wonFirstStar = false, wonSecondStar = false, wonThirdStar = false;
                if (NumberOfStarsThisPlay == 1)
                {
                    wonFirstStar = true;
                }
                else if (NumberOfStarsThisPlay == 2)
                {
                    if (diff == 1)
                        wonSecondStar = true;
                    else {
                        wonFirstStar = true;
                        wonSecondStar = true;
                    }
                }
                else if (NumberOfStarsThisPlay == 3)
                {
                    if (diff == 1)
                        wonThirdStar = true;
                    else if (diff == 2) {
                        wonSecondStar = true;
                        wonThirdStar = true;
                    }
                    else
                    {
                        wonFirstStar = true;
                        wonSecondStar = true;
                        wonThirdStar = true;
                    }
                }

                if (wonFirstStar)
                {
                    levelCandyReward += FIRST_STAR_CANDY_REWARD * STAR_CANDY_REWARD_MULTIPLIER;
                }

                if (wonSecondStar)
                {
                    levelCandyReward += SECOND_STAR_CANDY_REWARD * STAR_CANDY_REWARD_MULTIPLIER;
                }

                if (wonThirdStar)
                {
                    levelCandyReward += THIRD_STAR_CANDY_REWARD * STAR_CANDY_REWARD_MULTIPLIER;
                }
            }

            if (_livesLost == 0)
            {
                // Player hasn't lost lives 
                UserManager.PlayerInfo.JimmySpawnChance += m_jimmyDiceChanceIncrease;
            }

            // TotalCandyAdded is overwritten with this play's reward, not added to.
            CandyManager.Instance.AddCandyFree(levelCandyReward, false);
            cur_level.levelInfo.TotalCandyAdded = levelCandyReward;

            levels[ cur_level.id ].levelInfo = cur_level.levelInfo;

            Debug.Log("Completed Level: " + CurrentStage + " " + cur_level.LevelAssetName);

            // Each completion adds its score to the player's total, replays included.
            UserManager.PlayerInfo.Score += cur_level.levelInfo.Score;

            // Completing any level whose mode is TUTORIAL marks the tutorial done.
            if ( cur_level.mode == MODE.TUTORIAL )
            {
                UserManager.PlayerInfo.CompletedTutorial = true;
            }

            UnityAnalyticsCustomEvents.WonLevel(levelCandyReward,
                                                cur_level.levelInfo.Time,
                                                CurrentStage + " " + cur_level.LevelAssetName,
                                                cur_level.levelValue,
                                                _livesLost,
                                                _biggestCombo,
                                                CollectibleManager.Instance.PowerDownCollected,
                                                CollectibleManager.Instance.PowerUpCollected,
                                                CollectibleManager.Instance.PowerUpSpawned,
                                                cur_level.levelInfo.Score,
                                                NumberOfStarsThisPlay);

            // The remaining lives are refunded once the lives lost are counted; Lives still counts
            // toward the life bonus above.
            RefundRemainingLives();

            GameEnded(true);
        }

        // These cleanup and save steps also run when there is no current level.
        CollectibleManager.Instance.DestroyAllCollectibles();
        Instance.UpdateLevelsInfo();

        CollectibleManager.Instance.SaveCollectiblesInfo();
        UserManager.SaveGameInfo(); // DO NOT DELETE THIS!
    }

    /// <summary>
    /// Replaces the saved array with a new array of 100 slots, filled from index 0 in ascending id
    /// order. The unused slots keep their default value. More than 100 levels would throw
    /// IndexOutOfRangeException.
    /// </summary>
    public void UpdateLevelsInfo()
    {
        UserManager.WorldInfo.Levels = new t_Level[100];
        Debug.Log("LevelManager: Updating Level Info.");
        
        int i = 0;
        var levels_sorted = levels.Values.OrderBy(l => l.id);

        foreach (LevelObject level in levels_sorted)
        {
            UserManager.WorldInfo.Levels[i++] = level.levelInfo;
        }
    }

    public void ResetGame()
    {
        // LevelQuit and LevelCompleted set _livesLost to 0 when they refund. That stops the refund
        // here from happening twice.
        if (_livesLost > 0)
        {
            RefundRemainingLives();
        }

        if ( CurrentLevel() != null )
        {
            brickValue = CurrentLevel().GetBrickValue();
        }

        // All GameEnded handlers are removed at every reset.
        GameEnded = null;

        Kicks = 0;
        NumberOfStarsThisPlay = 0;
        BallImpulse = 30f;
        Gravity = -10f;
        Score = 0;
        ComboMultiplier = COMBO_MULTIPLIER_DEFAULT;
        _livesLost = 0;
        ScoreMultiplierStep = 0.1f;
        BlocksBroken = 0;
        Streak = 0;
        Combo = 0;
        _biggestCombo = 0;
        HasWon = false;
        IsGameFinished = false;
        TimeElapsed = 0.0f;
        CollectibleManager.ResetPowerUps();
        teamPowerUpAvailable = 0;

        // Random.Range with int bounds leaves out the upper bound, so the roll is 0 to m_jimmyDice
        // - 1.
        int jimmyDice = Random.Range(0, m_jimmyDice);

        // Until enough stages are completed, the flag keeps whatever value it had before.
        if (UserManager.PlayerInfo.CompletedStages >= LivesSystem.Instance.CompletedStagesUntilActivation)
        {
            if ( jimmyDice < UserManager.PlayerInfo.JimmySpawnChance )
            {
                m_haveJimmyReward = true;
            }
            else
            {
                m_haveJimmyReward = false;
            }
        }
        
        UserManager.SaveGameInfo();

        if (OnResetGame != null)
        {
            OnResetGame();
        }
    }

    /// <summary>
    /// The setter copies into the existing list, so references to team held elsewhere stay valid.
    /// If the same list is assigned, Clear empties it first, and it ends up empty.
    /// </summary>
    public List<Collectible.TYPE> Team
    {
        get
        {
            return team;
        }
        set
        {
            team.Clear();

            for (int i = 0; i < value.Count; i++)
            {
                team.Add(value[i]);
            }
        }
    }

    public Collectible.TYPE GetRandomTeamMember()
    {
        if (team.Count == 0)
        {
            // Null team here
            return Collectible.TYPE.NONE;
        }

        // The die covers four slots even when the team is smaller. With two members, each member
        // has a 25% chance and NONE has 50%.
        int dice = UnityEngine.Random.Range(0, maxTeamMembers);

        if (dice >= team.Count)
        {
            // there are other items possible on this random config. So the respective binding is not needed.
            return Collectible.TYPE.NONE;
        }

        return team[dice];
    }

    public bool IsTeamPowerUPAvailableForNextBrick()
    {
        // The counter cycles through 0 to 3. With a team of 2, the results repeat as true, true,
        // false, false.
        if (teamPowerUpAvailable++ % LevelManager.maxTeamMembers >= Team.Count) return false;
        return true;
    }

    public float BallImpulse
    {
        get
        {
            return _ballImpulse;
        }
        set
        {
            _ballImpulse = value;
        }
    }

    /// <summary>
    /// Only the y part of Physics2D.gravity is replaced. The x part stays as it was.
    /// </summary>
    public float Gravity
    {
        get
        {
            return _gravity;
        }
        set
        {
            _gravity = value;

            Vector2 customGravity = Physics2D.gravity;
            customGravity.y = _gravity;
            Physics2D.gravity = customGravity;
        }
    }

    public int Lives
    {
        get
        {
            return _lives;
        }
        set
        {
            _lives = value;

            if(OnLivesAmountChanged != null)
            {
                OnLivesAmountChanged(_lives);
            }
        }
    }

    /// <summary>
    /// A negative amount counts as one lost life whatever its size, so -2 adds 1 to _livesLost.
    /// Only the first loss in a play raises the Jimmy chance. A loss also resets combo, streak,
    /// kicks and the combo multiplier. The loss sound plays only while lives remain. BeforeGameEnd
    /// runs whenever Lives ends at 0 or below, even for a positive amount.
    /// </summary>
    public void AddLives(int inLives)
    {
        if(inLives < 0)
        {
            if( _livesLost == 0 )
            {
                UserManager.PlayerInfo.JimmySpawnChance += m_jimmyDiceChanceIncrease;
            }

            _livesLost++;
        }

        LevelObject cur_level = Instance.CurrentLevel();

        Lives = _lives + inLives;

        if(inLives < 0)
        {
            Combo = 0;
            Streak = 0;
            Kicks = 0;          
            ComboMultiplier = COMBO_MULTIPLIER_DEFAULT;
        }

        if ( Lives > 0 && inLives < 0 )
        {
            m_audioSource.Play();
        }

        if ( Lives <= 0 )
        {
            BeforeGameEnd();
        }
    }

    public float TimeElapsed
    {
        get
        {
            return _timeElapsed;
        }
        set
        {
            _timeElapsed = value;
        }
    }

    public int Streak
    {
        get
        {
            return _streak;
        }
        set
        {
            _streak = value;
        }
    }

    public int Combo
    {
        get
        {
            return _combo;
        }
        set
        {
            _combo = value;
        }
    }

    /// <summary>
    /// Returns the cap COMBO_MAX, not _biggestCombo. The loss and quit analytics send this value.
    /// </summary>
    public int MaxCombo
    {
        get
        {
            return COMBO_MAX;
        }
        private set
        {
            COMBO_MAX = value;
        }
    }

    /// <summary>
    /// Combo 1 shows no animation. Combo 2 up to MultiplierAnimations.Length uses the clip at index
    /// Combo - 1, and higher combos use MaximumAnimation. With 5 clips, combo 3 uses clip 2 and
    /// colour 2, and combo 7 uses MaximumAnimation with colour 6 % 5 = 1.
    /// </summary>
    public int IncreaseCombo( GameObject target )
    {
        IncreaseCombo();

        ScoreExplosion animation;

        if ( Combo > MultiplierAnimations.Length )
        {
            animation = MaximumAnimation.Spawn( );
        }
        else
        {
            if ( Combo == 1 )
            {
                return Combo;
            }
            animation = MultiplierAnimations[ Combo - 1 ].Spawn( );
		}

        // When Spawn returns nothing, the combo still counts and no animation is placed.
        if ( animation == null )
			return Combo;

        animation.transform.position = target.transform.position;
        animation.gameObject.SetActive( true );
        animation.sprite.color = ColorDefs.ComboColors[ ( Combo - 1 ) % MultiplierAnimations.Length ];

        return Combo;
    }

    public int IncreaseCombo( )
    {
        Combo++;

        if ( _biggestCombo < Combo )
        {
            _biggestCombo = Combo;
        }

        if ( BrickAudioMultiplier == null )
        {
            return Combo;
        }

        if ( BrickAudioMultiplier.Length == 0)
        {
            return Combo;
        }

        // The sound index stops at the last clip. With 4 clips, combo 6 plays index 3.
        int multiplierIndex = Combo > BrickAudioMultiplier.Length ? BrickAudioMultiplier.Length : Combo;
        
        if ( BrickAudioMultiplier[ multiplierIndex - 1 ] != null )
        {
            BrickAudioMultiplier[ multiplierIndex - 1 ].Play();
        }

        return Combo;
    }

    public int Kicks
    {
        get
        {
            return _kicks;
        }
        set
        {
            _kicks = value;
        }
    }

    public int BlocksBroken
    {
        get
        {
            return _blocksBroken;
        }
        set
        {
            _blocksBroken = value;
        }
    }

    /// <summary>
    /// The score is kept as a float so fractional combo points add up. Reading it truncates to int.
    /// </summary>
    public int Score
    {
        get
        {
            return (int)_score;
        }
        set
        {
            _score = value;
        }
    }

    /// <summary>
    /// Without combo, brickValue is added as it is. With combo, the multiplier is
    /// COMBO_MULTIPLIER_DEFAULT * min(Combo, COMBO_MAX): brickValue 3, Combo 12 and cap 10 give 30
    /// points, while Combo 0 gives none. ComboMultiplier is overwritten in the process.
    /// </summary>
    public void AddPoints(bool withCombo)
    {

        if (withCombo)
        {
            int multiplier = Combo > COMBO_MAX ? COMBO_MAX : Combo;
            ComboMultiplier = (COMBO_MULTIPLIER_DEFAULT * multiplier);
            _score += brickValue * ComboMultiplier;
        }
        else
        {
            _score += brickValue;
        }
    }

    public float ComboMultiplier
    {
        get
        {
            return _comboMultiplier;
        }
        set
        {
            _comboMultiplier = value;
        }
    }

    public float ScoreMultiplierStep
    {
        get
        {
            return scoreMultiplierStep;
        }
        set
        {
            scoreMultiplierStep = value;
        }
    }

    public bool HasWon
    {
        get
        {
            return _hasWon;
        }
        set
        {
            _hasWon = value;
        }
    }

    public bool IsGameFinished
    {
        get
        {
            return _isFinished;
        }
        set
        {
            _isFinished = value;
        }
    }

    public bool HasStarted
    {
        get
        {
            return _hasStarted;
        }
        set
        {
            _hasStarted = value;
        }
    }

    /// <summary>
    /// True only between HasStarted being set and the game finishing.
    /// </summary>
    public bool IsRunning
    {
        get
        {
            return HasStarted && !IsGameFinished;
        }
    }

    /// <summary>
    /// Only marks the play as finished. It does not call GameEnded or save anything.
    /// </summary>
    public void Stop()
    {
        IsGameFinished = true;
    }

    #region jimmy
    /// <summary>
    /// The reward can be collected once per roll. The first call returns JIMMY and clears the flag.
    /// </summary>
    public Collectible.TYPE CollectJimmyReward ()
    {
        if ( m_haveJimmyReward )
		{
            m_haveJimmyReward = false;
            return Collectible.TYPE.JIMMY;
		}
        return Collectible.TYPE.NONE;
    }
    #endregion

    /// <summary>
    /// Skips null entries, this manager's own GameObject, and objects not on the brick layer.
    /// Explosions from power-ups also destroy indestructible bricks and reward combo, but they give
    /// no drop reward. Other explosions do the reverse. DontRequireReceiver means objects without
    /// an ExplodeBrick handler are passed over with no error.
    /// </summary>
    public void DelayedExplosion( IEnumerable<GameObject> targets, float explosionDelay, bool isCausedByPowerUp )
    {
        foreach (GameObject target in targets)
        {
            if (target != null && target != gameObject && target.layer == Brick.PHYSICS_LAYER )
            {
                if ( isCausedByPowerUp )
                {
                    target.SendMessage("ExplodeBrick", new Brick.DestroyBrickArgs(
                                destroyIndestructibles: true,
                                rewardPoints: true,
                                delayTime: explosionDelay,
                                rewardCombo: true,
                                pofAllowed: true,
                                rewardAllowed: false),
                                SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    target.SendMessage("ExplodeBrick", new Brick.DestroyBrickArgs(
                                destroyIndestructibles: false,
                                rewardPoints: true,
                                delayTime: explosionDelay,
                                rewardCombo: false,
                                pofAllowed: true,
                                rewardAllowed: true),
                                SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Hands the current Lives count to LivesSystem and clears the lives-lost count for the next
    /// play.
    /// </summary>
    public void RefundRemainingLives()
    {
        LivesSystem.Instance.RefundLives( LevelManager.Instance.Lives );
        _livesLost = 0;
    }

}
