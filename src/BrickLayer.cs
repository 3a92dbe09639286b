/*
 * Groups the bricks under one GameObject, gives each brick its layer and slot, and counts
 * destructible, required, indestructible and remaining bricks. Bricks report in two steps:
 * BrickDestroyed during DestroyBrick updates scores and counters, then LoseHP from their OnDestroy
 * updates the layer HP and runs the fall check. Once no required bricks remain and HP drops to
 * fallPercentage of the start, Update waits, shakes the bricks, destroys the rest without reward,
 * removes the layer from its LayerManager and destroys it. A layer whose remaining bricks are all
 * indestructible is removed at once, and setting Invulnerable switches every brick collider and
 * recolors the bricks.
 */
using System.Collections;
using UnityEngine;

public class BrickLayer : MonoBehaviour
{
    /// <summary>
    /// Chance of a random team powerup when a brick without its own reward is destroyed; it is
    /// rolled only after the powerdown roll fails.
    /// </summary>
    [SerializeField]
    [Range(0f, 1f)]
    public float randomPowerUpRatio;

    /// <summary>
    /// Chance of a random powerdown, rolled first.
    /// </summary>
    [SerializeField]
    [Range(0f, 1f)]
    public float randomPowerDownRatio;
    
    /// <summary>
    /// Count of destructible bricks at Start, not the sum of their hp.
    /// </summary>
    private int hpMax;
    /// <summary>
    /// Destructible bricks not yet destroyed, lowered by LoseHP.
    /// </summary>
    public int hpCurrent;

    /// <summary>
    /// Required bricks still in the layer; the layer cannot start falling until this reaches 0.
    /// </summary>
    private int requiredBricks;
    public bool HaveRequiredBricks
    {
        get;
        private set;
    }

    public bool HaveExplosiveBricks
    {
        get;
        private set;
    }
    [SerializeField]
    private bool invulnerable;

    [SerializeField]public LayerManager layerManager;

    [HideInInspector]
    private BrickExplosion explosionObject;

    /// <summary>
    /// Falling starts when hpCurrent is at or below (int)(hpMax × this): with 10 destructible
    /// bricks and 0.3, once 3 or fewer remain.
    /// </summary>
    [SerializeField]
    [Range(0f, 1f)]
    public float fallPercentage = 0.3f;

    #region shake
    /// <summary>
    /// Seconds spent in BEFORE_SHAKING; each brick lost meanwhile restarts the count.
    /// </summary>
    [Header("Falling Layer")]
    [SerializeField]
    private float m_secondBeforeShaking = 10f;

    /// <summary>
    /// Seconds the bricks shake before they are destroyed.
    /// </summary>
    [SerializeField]
    private float m_secondsShaking = 5f;

    /// <summary>
    /// Alpha given to the bricks while the layer is invulnerable.
    /// </summary>
    [SerializeField]
    private float m_invulnerableBrickAlpha = 0.5f;

    public float InvulnerableBrickAlpha
    {
        get
        {
            return m_invulnerableBrickAlpha;
        }
    }
    #endregion

    [Header("Adaptive Fun Gameplay")]
    [SerializeField]
    private DIFFICULTY difficulty = DIFFICULTY.MEDIUM;

    [SerializeField]
    public bool isAvailableInInfiniteMode = true;

    /// <summary>
    /// If a layer is invulnerable, it won't get damaged by the ball. It will only get destroyed if 
    /// another layer above it provokes it's fall. 
    /// </summary>
    /// <value><c>true</c> if invulnerable; otherwise, <c>false</c>.</value>
    public bool Invulnerable
    {
        get { return invulnerable; }
        set
        {
            // Only a real change toggles the brick colliders and recolors the bricks.
            if (value != invulnerable)
            {
                invulnerable = value;
                if (invulnerable)
                {
                    for (int i = 0; i < brickList.Length; i++)
                    {
                        brickList[i].BrickCollider.enabled = false;
                    }
                }
                else
                {
                    for (int i = 0; i < brickList.Length; i++)
                    {
                        brickList[i].BrickCollider.enabled = true;
                    }
                }

                UpdateColor();
            }
        }
    }
    /// <summary>
    /// Bricks in child order. BrickDestroyed and the fall sequence set a slot to null, and the
    /// shake and destroy loops skip null slots.
    /// </summary>
    private Brick[] brickList;
    /// <summary>
    /// Bricks left in the layer, indestructible ones included.
    /// </summary>
    private int m_numOfBricks;
    private int m_numOfIndestructibleBricks;
    private bool m_isShaking;

    public bool deactivateAfterStart = false;

    void Awake()
    {
        // Collected in Awake, before Start gives each brick its layer and index.
        brickList = GetComponentsInChildren<Brick>();
    }

    void Start()
    {
        m_numOfBricks = 0;
        m_isShaking = false;

        for (int i = 0; i < brickList.Length; ++i)
        {
            Brick brick = brickList[i];
            brick.indexInLayer = i;
            brick.layer = this;
            if (!brick.indestructible)
            {
                // One per destructible brick, whatever its hp.
                hpMax++;
            }
            if (brick.isRequired)
            {
                ++requiredBricks;
                HaveRequiredBricks = true;
            }
            if (brick.indestructible)
            {
                ++m_numOfIndestructibleBricks;
            }

            if (brick.GetComponent<Explosive>() != null)
            {
                HaveExplosiveBricks = true;
            }

            // RANDOM_TEAM rewards are cleared when LevelManager reports no team powerup available
            // for the next brick.
            if (brick.rewardType == Collectible.TYPE.RANDOM_TEAM)
            {
                if (!LevelManager.Instance.IsTeamPowerUPAvailableForNextBrick())
                {
                    //This will fix it so the team PowerUPS dont overlap into the next round!
                    brick.rewardType = Collectible.TYPE.NONE;
                }
            }

            ++m_numOfBricks;
        }
        hpCurrent = hpMax;

        //No need to keep it active, they are loaded in each level before they drop.
        if (deactivateAfterStart)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.black;
        // Editor outline, 2.875 by 1 units, centered on the layer while it is selected.
        Gizmos.DrawWireCube(transform.position, new Vector3(2.875f, 1));
    }

    public void UpdateColor()
    {
        if (brickList == null)
        {
            return;
        }

        foreach (Brick brick in brickList)
        {
            brick.UpdateColor();
        }
    }

    public void BrickDestroyed(Brick brick, Brick.DestroyBrickArgs inputArgs)
    {
        if (brick.indestructible)
        {
            m_numOfIndestructibleBricks--;
        }
        // The slot is cleared only if it still holds this brick; a mismatch is logged.
        if (brickList[brick.indexInLayer] == brick)
        {
            brickList[brick.indexInLayer] = null;
        }
        else
        {
            Debug.LogError("Wrong layer index " + brick.indexInLayer + " on brick", brick);
        }
        // Points need a destructible brick and rewardPoints; BlocksBroken counts every brick,
        // falling and indestructible ones included; the streak needs rewardCombo.
        if (!brick.indestructible && inputArgs.rewardPoints)
        {
            LevelManager.Instance.AddPoints(inputArgs.rewardCombo);
        }

        LevelManager.Instance.BlocksBroken++;

        if (!brick.indestructible && inputArgs.rewardCombo)
        {
            LevelManager.Instance.Streak++;
        }

        m_numOfBricks--;

        if (brick.isRequired)
        {
            requiredBricks--;
        }
    }

    /// <summary>
    /// Timed fall as a coroutine: wait m_secondBeforeShaking, shake every remaining brick, wait
    /// m_secondsShaking, destroy them without reward or points, then hand over to DestroyLayer.
    /// </summary>
    IEnumerator RemoveLayerWhenPossible(bool inIsRequired)
    {
        yield return new WaitForSeconds(m_secondBeforeShaking);
        m_isShaking = true;
        for (int i = 0; i < brickList.Length; i++)
        {
            if (brickList[i] != null)
            {
                brickList[i].Shake();
                layerManager.BrickLayerShake.Play();
            }
        }
        yield return new WaitForSeconds(m_secondsShaking);
        if (brickList != null)
        {
            for (int i = 0; i < brickList.Length; i++)
            {
                if (brickList[i] != null)
                {
                    brickList[i].DestroyBrick(new Brick.DestroyBrickArgs(false, true, 0, false, false, false));
                    brickList[i] = null;
                }
            }
        }
        StartCoroutine(DestroyLayer());
    }

    IEnumerator DestroyLayer()
    {
        layerManager.BrickLayerPof.Play();
        // Waits one physics step at a time until Ball.AnyBelow reports true for the bottom of the
        // layer's collider.
        while (!Ball.AnyBelow(GetComponent<Collider2D>().bounds.min.y))
        {
            yield return new WaitForFixedUpdate();
        }
        layerManager.removeLayer(this);
        Destroy(gameObject);
    }

    public void LoseHP(Brick inBrick)
    {
        // Losses while the layer is inactive change nothing.
        if (!gameObject.activeInHierarchy)
        {
            return; // don't losehp if we're not running!
        }
        if (!inBrick.indestructible)
        {
            hpCurrent--;
        }

        // When only indestructible bricks are left, or none at all, the layer is removed at once:
        // with 2 indestructible bricks, losing the last destructible one makes both counts 2.
        if (m_numOfIndestructibleBricks == m_numOfBricks)
        {
            m_layerState = State.DESTROY;
        }
        else if (requiredBricks == 0 && hpCurrent <= (int)(hpMax * fallPercentage))
        {
            // An empty layer is removed at once instead of shaking.
            if (m_numOfBricks == 0)
            {
                m_layerState = State.DESTROY;
            }
            else if (m_layerState == State.NORMAL || m_layerState == State.BEFORE_SHAKING)
            {
                // Entering or re-entering BEFORE_SHAKING resets the timer, so each brick lost
                // while waiting restarts the wait; SHAKING and later states are left alone.
                m_layerState = State.BEFORE_SHAKING;
                m_timePassed = 0.0f;
            }
        }
    }

    /// <summary>
    /// NONE is -1, so the default value of m_layerState is NORMAL; NONE marks a layer whose Destroy
    /// is pending, so Update does nothing more.
    /// </summary>
    private enum State
    {
        NONE = -1,
        NORMAL,
        BEFORE_SHAKING,
        SHAKING,
        AFTER_SHAKING,
        DESTROY
    }

    private State m_layerState;
    private float m_timePassed = 0.0f;

    void Update()
    {
        switch (m_layerState)
        {
            case (State.BEFORE_SHAKING):
                {
                    m_timePassed += Time.deltaTime;
                    if (m_timePassed >= m_secondBeforeShaking)
                    {
                        m_timePassed = 0.0f;
                        m_layerState = State.SHAKING;
                    }
                    break;
                }
            case (State.DESTROY):
                {
                    // Plays the BrickLayerPof sound, removes the layer from its manager and
                    // destroys it, taking any child bricks still there with it.
                    layerManager.BrickLayerPof.Play();
                    layerManager.removeLayer(this);
                    m_layerState = State.NONE;


                    Destroy(gameObject);
                    break;
                }
            // Lasts one frame: shakes destructible bricks only, with one shake sound per brick.
            case (State.SHAKING):
                {
                    for (int i = 0; i < brickList.Length; i++)
                    {
                        if (brickList[i] != null && !brickList[i].indestructible)
                        {
                            brickList[i].Shake();
                            layerManager.BrickLayerShake.Play();
                        }
                    }
                    m_layerState = State.AFTER_SHAKING;
                    m_timePassed = 0.0f;
                    break;
                }
            case State.AFTER_SHAKING:
                {
                    m_timePassed += Time.deltaTime;
                    if (m_timePassed >= m_secondsShaking)
                    {
                        m_timePassed = 0.0f;
                        m_layerState = State.DESTROY;
                        // Every remaining brick, indestructible ones included, is destroyed with
                        // no reward, points or combo but with the explosion effect. Slots are
                        // cleared even if DestroyBrick returns early, and the DESTROY step on the
                        // next frame removes whatever is left.
                        if (brickList != null)
                        {
                            for (int i = 0; i < brickList.Length; i++)
                            {
                                if (brickList[i] != null)
                                {
                                    brickList[i].DestroyBrick(new Brick.DestroyBrickArgs(false, true, 0, false, false, false));
                                    brickList[i] = null;
                                }
                            }
                        }
                    }
                    break;

                }
        }
    }
}
