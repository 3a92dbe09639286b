/*
 * Models one breakable brick: collisions count as hits that play a sound, raise the combo, lower
 * hp, reveal one crack overlay and recolor the sprite. When hp runs out, or when ExplodeBrick or
 * the owning BrickLayer calls DestroyBrick, the brick may spawn a collectible, reports to its
 * layer through BrickDestroyed and destroys itself; Unity's OnDestroy then calls the layer's
 * LoseHP. The layer field must be set before any hit and before Start of a destructible brick,
 * since sounds, crack sprites and destruction all go through it. Shake hands the jitter to
 * BrickMovable while that component is enabled; otherwise FixedUpdate jitters the brick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Runs in edit mode too, so every Application.isPlaying check below keeps play-only work (crack
/// sprites, sprite lookup, the reward) out of the editor.
/// </summary>
[ExecuteInEditMode]
public class Brick : LoadableObject
{
    /// <summary>
    /// Hit points taken in Awake (100 for indestructible bricks); OnHit uses it as the crack count
    /// and to pick which crack to show.
    /// </summary>
    [Header("General")]
    [HideInInspector]
    public int hpMax;
    /// <summary>
    /// Current hit points; each hit lowers it by the damage, and UpdateColor picks the palette
    /// entry from it.
    /// </summary>
    [SerializeField]
    public int hp = 1;
    [SerializeField]
	public bool indestructible;
    [SerializeField]
	public bool isRequired;
	/// <summary>
	/// When set, UpdateColor shows color as it is and skips every hp shade and tint.
	/// </summary>
	[SerializeField]
	bool fixedColor;
	/// <summary>
	/// Left at ColorDefs.defaultColor, the brick takes its palette color from hp; any other value
	/// is blended 25% toward the life color.
	/// </summary>
	[SerializeField]
	Color color = ColorDefs.defaultColor;
    /// <summary>
    /// Start may replace this in play; DestroyBrick spawns it and then resets it to NONE.
    /// </summary>
    [SerializeField]
	public Collectible.TYPE rewardType;
    /// <summary>
    /// Owning layer, set by BrickLayer.Start; hits, sounds, crack sprites and destruction all read
    /// it.
    /// </summary>
    [SerializeField]
    public BrickLayer layer;
    /// <summary>
    /// Slot in the layer's brick array, set by BrickLayer.Start; BrickDestroyed checks it to clear
    /// the right slot.
    /// </summary>
    [HideInInspector]
    public int indexInLayer;
    /// <summary>
    /// OnCollisionStay2D calls since the last hit; OnHit resets it.
    /// </summary>
    [HideInInspector]
    private int collisionStay;
    /// <summary>
    /// Set by DestroyBrick, so a brick whose destruction is delayed ignores further destroy calls
    /// and plays the indestructible sound when hit.
    /// </summary>
    bool isDestroyed = false;
	
    /// <summary>
    /// Fetched with GetComponent on first read and cached; BrickLayer.Invulnerable and OnHit switch
    /// it off to stop ball hits.
    /// </summary>
    public Collider2D BrickCollider
    {
        get
        {
            if (brickCollider == null)
            {
                brickCollider = GetComponent<Collider2D>();
            }
            return brickCollider;
        }
        private set
        {
            brickCollider = value;
        }
    }

    private Collider2D brickCollider;
    
    public enum Type
    {
		REQUIRED,
		EXPLOSIVE
	}

	private Explosive m_explosiveBrick;
	
    /// <summary>
    /// One overlay per hit point, built in Start; slots after a failed sprite lookup stay null, so
    /// every use checks for null.
    /// </summary>
    [Header("Sprites")]
    [SerializeField]protected SpriteRenderer[] brickCracks;
	
    /// <summary>
    /// Index of the "Brick" physics layer, written into this shared static by every Brick's Awake.
    /// </summary>
    public static int PHYSICS_LAYER;

    /// <summary>
    /// Highest crack index: crack sprite names run from _crack_1 to _crack_10, and every hit point
    /// past the tenth reuses _crack_10.
    /// </summary>
    private static int maximumCrackValue = 9;

    /// <summary>
    /// Optional mover; Shake delegates to it while it is enabled.
    /// </summary>
    private BrickMovable m_movable;

    /// <summary>
    /// First dust coroutine, started by Shake; once it is set, Shake starts no other.
    /// </summary>
    private Coroutine m_dustCoroutine;

    protected override void Awake()
    {
        PHYSICS_LAYER = LayerMask.NameToLayer("Brick");
        
        if (indestructible)
        {
            // Indestructible bricks get a fixed 100 hp; OnHit never destroys them, and UpdateColor
            // clamps that to the last palette entry.
            hpMax = hp = 100;
        }
        else
        {
            hpMax = hp;
        }
        // Load settings are assigned before base.Awake() so they are in place when it runs.
        LoadMode = LoadMode.FADE_FROM;
        StartDelay = 1.0f;
        LoadTime = 0.75f;
        if (Application.isPlaying)
        {
            // Skipped in edit mode, so there UpdateColor changes nothing unless sprite is already
            // set.
            sprite = gameObject.GetComponent<SpriteRenderer>();
        }
        m_movable = GetComponent<BrickMovable>();
        base.Awake();
    }

    void Start()
    {
        if (Application.isPlaying)
        {
            if (!indestructible && !isDestroyed)
            {
                // Strips "brick_" from the sprite name: a sprite named brick_red gives red, so
                // crack names become red_crack_1, red_crack_2 and so on.
                string baseName = Regex.Replace(sprite.sprite.name, "brick_", string.Empty);

                // One overlay per hit point, the same count as the hpMax bound that OnHit loops
                // over.
                brickCracks = new SpriteRenderer[hp];
                    
                for (int i = 0; i < hp; i++)
                {
                    // Caps the index: with 12 hp, i of 9, 10 and 11 all load _crack_10.
                    int crackIndex = i < maximumCrackValue ? i : maximumCrackValue;
                    string crackName = baseName + "_crack_" + (crackIndex + 1);
                    GameObject crackObject = new GameObject(crackName);
                    // Child of the brick with an identity local transform, so the overlay sits
                    // exactly on the brick and moves with it.
                    crackObject.transform.parent = transform;
                    crackObject.transform.localPosition = new Vector3(0, 0, 0);
                    crackObject.transform.localScale = new Vector3(1, 1, 1);
                    crackObject.transform.localRotation = Quaternion.identity;

                    brickCracks[i] = crackObject.AddComponent<SpriteRenderer>();
                    // A null renderer stops the loop, and the remaining slots stay null.
                    if (brickCracks[i] == null)
                    {
                        break;
                    }
                    if (layer.layerManager != null)
                    {
                        Sprite s = layer.layerManager.GetCrack(crackName);
                        if (s == null)
                        {
                            // A missing crack sprite ends the loop, leaving this renderer without
                            // a sprite and the later slots null.
                            break;
                        }
                        brickCracks[i].sprite = s;
                            
                        brickCracks[i].sortingLayerID = sprite.sortingLayerID;
                        brickCracks[i].sortingLayerName = sprite.sortingLayerName;
                        // Each crack draws above the brick and above every lower-index crack.
                        brickCracks[i].sortingOrder = sprite.sortingOrder + i + 1;
                        // Cracks start hidden; OnHit reveals one at a time.
                        brickCracks[i].color = Color.clear;
                        brickCracks[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        Debug.LogError("[Brick] ERROR: Brick Layer Not Set... Not Adding Brick Assets.");
                    }
                }
            }
        }

        // The reward is resolved once, in Start of play (the editor keeps the serialized one), so
        // UpdateColor and DestroyBrick only ever see a concrete type (or NONE).
        if(Application.isPlaying && rewardType == Collectible.TYPE.RANDOM_TEAM)
        {
            //Means this one is just a teammate under a brick. Resolve it
            rewardType = LevelManager.Instance.GetRandomTeamMember();
        }
        else if(Application.isPlaying && rewardType == Collectible.TYPE.JIMMY)
        {
            // A JIMMY reward is dropped once the player's completed stages reach LivesSystem's
            // CompletedStagesUntilActivation.
            if(UserManager.PlayerInfo.CompletedStages >= LivesSystem.Instance.CompletedStagesUntilActivation)
            {
                rewardType = Collectible.TYPE.NONE;
            }
        }
        else if(Application.isPlaying && rewardType == Collectible.TYPE.NONE)
        {
            // A brick without a reward gets whatever CollectJimmyReward returns.
            rewardType = LevelManager.Instance.CollectJimmyReward();
        }
            

        m_explosiveBrick = this.gameObject.GetComponent<Explosive>();
        // Colored after the reward is resolved, so the reward tint reflects the final type.
        UpdateColor();
    }

    /// <summary>
    /// Only Shake sets it, and only to true.
    /// </summary>
    public bool Shaking
    {
        get;
        private set;
    }

    /// <summary>
    /// Center of the jitter, captured when Shake starts it.
    /// </summary>
    private Vector2 m_positionBeforeShaking;
    
    private void FixedUpdate()
    {
        if (Shaking)
        {
            // Each step starts again from the captured center, so the jitter never drifts. Four
            // coin flips each push 1/500 unit right, left, up or down; opposite pushes cancel, so
            // each axis ends at -0.002, 0 or +0.002, with 0 half the time.
            Vector2 targetPosition = m_positionBeforeShaking;

            int coin = UnityEngine.Random.Range(0, 2);

            if (coin == 1)
            {
                targetPosition += Vector2.right / 500.0f;
            }
                
            coin = UnityEngine.Random.Range(0, 2);

            if (coin == 1)
            {
                targetPosition += -Vector2.right  /500.0f;
            }

            coin = UnityEngine.Random.Range(0, 2);

            if (coin == 1)
            {
                targetPosition += Vector2.up /500.0f;
            }

            coin = UnityEngine.Random.Range(0, 2);

            if (coin == 1)
            {
                targetPosition += -Vector2.up  /500.0f;
            }

            transform.position = targetPosition;
        }

        // Dust cycle: take a pooled particle system and play it at the brick; once it stops,
        // return it to the pool and wait 0.5 to 1 s before the next burst.
        if (m_shoudlTryShowingParticles)
        {
            if (m_dust == null)
            {
                m_dust = DustParticlePool.Instance.GetParticleSystem();
                if (m_dust != null)
                {
                    m_dust.transform.position = transform.position;
                    m_dust.Play();
                }
                else
                {
                    // An empty pool skips this burst and retries after the next wait.
                    m_shoudlTryShowingParticles = false;
                    StartCoroutine("ShowDustEveryTimeAndAgain");
                }
            }

            if (m_dust != null)
            {
                // Follows the brick while it moves or shakes.
                m_dust.transform.position = transform.position;
                if (m_dust.isStopped)
                {
                    DustParticlePool.Instance.ReleaseParticleSystem(m_dust);
                    m_dust = null;
                    m_shoudlTryShowingParticles = false;
                    StartCoroutine("ShowDustEveryTimeAndAgain");
                }
            }
        }
    }


    /// <summary>
    /// Raised by ShowDustEveryTimeAndAgain; cleared by FixedUpdate when a burst ends or the pool is
    /// empty.
    /// </summary>
    private bool m_shoudlTryShowingParticles;

    ParticleSystem m_dust;

    IEnumerator ShowDustEveryTimeAndAgain()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.0f));
        m_shoudlTryShowingParticles = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision counts as a hit; a ball also gets a push below.
        OnHit();
        int otherLayer = collision.gameObject.layer;
        if (Ball.PHYSICS_LAYER == otherLayer)
        {
            // With SendMessage's default options, the ball object needs an OnBrickHit method.
            collision.gameObject.SendMessage("OnBrickHit");
            for (int i = 0, l = collision.contacts.Length; i < l; ++i)
            {
                ContactPoint2D contact = collision.contacts[i];
                // Push along the contact normal, scaled by three times the y of the 3D Physics
                // gravity (not Physics2D).
                Vector2 force = contact.normal * Physics.gravity.y * 3f;
                Vector2 position = contact.point;
                Collider2D ball = collision.collider;
                bool shouldIncreaseGravity = ball.transform.position.y > position.y;
                // A downward push is halved.
                if (force.y < 0f)
                {
                    force *= .5f;
                }
                else if (shouldIncreaseGravity && Mathf.Abs(force.x) < 0.1f)
                {
                    // A nearly vertical push with the ball above the contact gets a random
                    // sideways part of up to half of gravity's y either way; with a gravity y of
                    // -9.81 that lies between -4.9 and 4.9.
                    force.x = Physics.gravity.y * (UnityEngine.Random.Range(0f,1f) - .5f);
                }

                // Adds the square root of the combo along the push: a combo of 4 adds 2 units, and
                // a combo of 0 adds nothing.
                force += force.normalized * Mathf.Sqrt(LevelManager.Instance.Combo);
                // Applied to the other body's Rigidbody2D at the contact point, once per contact.
                ball.GetComponent<Rigidbody2D>().AddForceAtPosition(force, position);
            }
        }
    }
    
    void OnCollisionStay2D(Collision2D collision)
    {
        // Staying in contact counts as a hit on every tenth call; any hit resets the counter, and
        // the count covers all touching objects together.
        ++collisionStay;
        if(collisionStay < 10)
        {
            return;
        }
        OnHit();
    }

    void OnDestroy()
    {
        // The base stops listening to the scene events, as Unity calls only this OnDestroy.
        base.OnDestroy();
        // The layer's HP and fall check run here, when Unity destroys the object, which comes
        // after the layer's BrickDestroyed bookkeeping and after any delay given to DestroyBrick.
        layer.LoseHP(this);
        if(m_dustCoroutine != null)
        {
            StopCoroutine(m_dustCoroutine);
        }
    }
    
    public void Shake()
    {
        // Dust starts with the first Shake only.
        if (m_dustCoroutine == null)
        {
            m_dustCoroutine = StartCoroutine("ShowDustEveryTimeAndAgain");
        }

        // A moving brick jitters along its path inside BrickMovable; otherwise FixedUpdate jitters
        // it around its current position.
        if (m_movable != null && m_movable.enabled)
        {
            m_movable.Shake();
        }
        else
        {
            Shaking = true;
            m_positionBeforeShaking = transform.position;
        }
    }

    void OnHit()
    {
        OnHit(1);
    }

    void OnHit(int damage)
    {
        // An invulnerable layer takes no damage: the collider is switched off, with no sound,
        // combo or hp change.
        if (layer.Invulnerable)
        {
            BrickCollider.enabled = false;
            return;
        }
        // Indestructible or already destroyed bricks play a random clip from the indestructible
        // set; others play one from the normal set.
        if (indestructible || layer.Invulnerable || isDestroyed)
        {
            if (layer.layerManager.BrickSoundsIndestructible != null && layer.layerManager.BrickSoundsIndestructible.Length > 0)
            {
                layer.layerManager.BrickSoundsIndestructible[UnityEngine.Random.Range(0, layer.layerManager.BrickSoundsIndestructible.Length)].Play();
            }
        }
        else if (layer.layerManager.BrickSounds != null && layer.layerManager.BrickSounds.Length > 0)
        {
            layer.layerManager.BrickSounds[UnityEngine.Random.Range(0, layer.layerManager.BrickSounds.Length)].Play();
        }
        // Indestructible bricks read the current combo without raising it.
        int combo = LevelManager.Instance.Combo;
        if (!indestructible)
        {
            combo = LevelManager.Instance.IncreaseCombo(gameObject);
        }
        collisionStay = 0;
        hp -= damage;
     
        if (hp <= 0 && !indestructible)
        {
            // Arguments in order: reward, pof, delay, combo, points, destroyIndestructibles. A
            // broken brick may spawn a reward, scores combo and points, and spawns the explosion
            // effect only on an odd combo, so combo 3 spawns it and combo 4 does not.
            DestroyBrick(new DestroyBrickArgs(true, combo%2 == 1, 0, true, true, false));
            return;
        }
        else if (!indestructible)
        {
            // Shows exactly one crack, index hpMax - hp - 1: after one hit on a 3 hp brick, crack
            // index 0 shows and all others are hidden.
            for (int i = 0; i < hpMax; ++i)
            {
                if (i == hpMax - hp - 1)
                {
                    if (brickCracks[i] != null)
                    {
                        brickCracks[i].color = Color.white;
                        brickCracks[i].gameObject.SetActive(true);
                    }
                }
                else if (brickCracks[i] != null)
                {
                    brickCracks[i].color = Color.clear;
                    brickCracks[i].gameObject.SetActive(false);
                }
            }
        }
        UpdateColor();
    }

    public void ExplodeBrick(DestroyBrickArgs inputArgs)
    {
        //When a brick explodes, how it exploded is important to determine if items are collected
        if(!inputArgs.destroyIndestructibles && indestructible)
        {
            // Indestructible bricks survive unless the args allow destroying them.
            return;
        }

        // For a brick with an Explosive component, the caller's reward permission is replaced: it
        // drops a reward only if it holds one. DestroyBrickArgs is a struct, so this changes only
        // this copy.
        if(this.gameObject.GetComponent<Explosive>() != null)
        {
            //It is an Explosive brick
            if(rewardType != Collectible.TYPE.NONE)
            {
                //Lucky you! This brick explodes with a powerup
                inputArgs.rewardAllowed = true;
            }
            else
            {
                //Normal explosion, no reward
                inputArgs.rewardAllowed = false;
            }
        }

        DestroyBrick(inputArgs);
    }

    public void DestroyBrick(DestroyBrickArgs inputArgs)
    {
        // Ignores repeat calls while a delayed Destroy is pending, and ignores bricks of an
        // invulnerable layer.
        if(isDestroyed || layer.Invulnerable)
        {
            return;
        }
        
        if (inputArgs.rewardAllowed) 
        {
            // A brick with its own reward spawns it at its position, shows the collectible
            // tutorial the first time, and clears the reward so it cannot spawn twice.
            if(rewardType != Collectible.TYPE.NONE)
            {
                //EXPLODING BRICK REWARD
                GameObject collectible = CollectibleManager.Instance.CreateCollectible(rewardType);
                if(collectible != null)
                {
                    collectible.transform.position = this.transform.position;
                }

                if(!UserManager.PlayerInfo.CompletedCollectibleTutorial)
                {
                    TutorialManagerUI.Instance.ShowTutorial(TutorialManagerUI.Type.COLLECTIBLE);
                    UserManager.PlayerInfo.CompletedCollectibleTutorial = true;
                }

                rewardType = Collectible.TYPE.NONE;
            }
            else if(layer != null && (layer.randomPowerUpRatio + layer.randomPowerDownRatio > 0.0f))
            {
                //First we see if this random roll will be a powerdown...

                float roll = UnityEngine.Random.value;

                // Two rolls, powerdown first, then a separate powerup roll: with
                // randomPowerDownRatio 0.2 and randomPowerUpRatio 0.5, a powerdown drops 20% of
                // the time and a random team powerup 0.8 × 0.5 = 40%.
                if(roll < layer.randomPowerDownRatio)
                {
                    //We rolled a failure! Spawn a random powerdown
                    GameObject collectible = CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.RANDOM_POWERDOWN);
                    if(collectible != null)
                    {
                        collectible.transform.position = this.transform.position;
                    }
                }
                else
                {
                    //Lets see if there is a powerup...
                    if(UnityEngine.Random.value < layer.randomPowerUpRatio)
                    {
                        //we rolled a win! Spawn a random powerup
                        GameObject collectible = CollectibleManager.Instance.CreateCollectible(Collectible.TYPE.RANDOM_TEAM);
                        if(collectible != null)
                        {
                            collectible.transform.position = this.transform.position;
                        }
                    }
                }
            }
        }
        

        if(isRequired)
        {
            // Required bricks play an extra sound when destroyed.
            layer.layerManager.BrickSoundRequired.Play();
        }

        if (layer != null) 
        {
            // Layer bookkeeping (points, streak, counters, array slot) happens before the flag and
            // the Destroy below.
            layer.BrickDestroyed(this, inputArgs);
            if (inputArgs.pofAllowed && Application.isPlaying && layer.layerManager != null)
            {
                layer.layerManager.explosionPrefab.Spawn(transform.position, Quaternion.identity);
            }
        }

        isDestroyed = true;

        // A delayTime of 0 still destroys only at the end of this frame; OnDestroy then reports to
        // LoseHP.
        Destroy(gameObject, inputArgs.delayTime);
    }

    public void UpdateColor()
    {
        if (sprite == null)
        {
            return;
        }
        // Palette index from hp: hp 3 gives 2, hp 0 or below gives 0, and a large hp gives the
        // last entry.
        int colorIndex = Mathf.Clamp(hp - 1, 0, ColorDefs.BrickColors.Length - 1);

        // Bricks of an invulnerable layer show the life color at the layer's alpha and skip every
        // other tint.
        if (layer != null && layer.Invulnerable)
        {
            Color col = ColorDefs.lifeColor[colorIndex];
            col.a = layer.InvulnerableBrickAlpha;
            sprite.color = col;
            return;
        }

        if (fixedColor)
        {
            sprite.color = color;
            return;
        }
        else if (color == ColorDefs.defaultColor)
        {
            sprite.color = ColorDefs.BrickColors[colorIndex];
        }
        else
        {
            // Custom color: 75% own color, 25% life color for the current hp.
            sprite.color = Color.Lerp(color, ColorDefs.lifeColor[colorIndex], .25f);
        }

        // The tints stack in order, each blending the result so far; a rewarded required brick
        // ends up 25% base, 25% powerup color and 50% required color.
        if (rewardType != Collectible.TYPE.NONE)
        {
            sprite.color = Color.Lerp(sprite.color, ColorDefs.powerupColor, .5f);	// Collectible
        }

        if (isRequired)
        {
            sprite.color = Color.Lerp(sprite.color, ColorDefs.requiredColor, .5f);	// Required
        }

        if (indestructible)
        {
            sprite.color = Color.Lerp(sprite.color, ColorDefs.indestructibleColor, .75f); // Indestructible	
        }
    }

    protected override void OnExitScene()
    {
        base.OnExitScene();

        for (int i = 0; i < brickCracks.Length; i++)
        {
            if (brickCracks[i] != null)
            {
                Destroy(brickCracks[i]);
            }
        }
    }

    /// <summary>
    /// Options for DestroyBrick. rewardAllowed lets it spawn a collectible, pofAllowed spawns the
    /// explosion effect, and rewardCombo raises the streak and is passed to AddPoints. rewardPoints
    /// lets AddPoints run, destroyIndestructibles is read only by ExplodeBrick, and delayTime
    /// delays Destroy.
    /// </summary>
    public struct DestroyBrickArgs
    {
        public bool rewardAllowed;
        public bool pofAllowed;
        public bool rewardCombo;
        public bool rewardPoints;
        public bool destroyIndestructibles;
        public float delayTime;

        /// <summary>
        /// Parameter order differs from field order: delayTime comes third.
        /// </summary>
        public DestroyBrickArgs(bool rewardAllowed, bool pofAllowed, float delayTime, bool rewardCombo, bool rewardPoints, bool destroyIndestructibles)
        {
            this.rewardAllowed = rewardAllowed;
            this.pofAllowed = pofAllowed;
            this.delayTime = delayTime;
            this.rewardCombo = rewardCombo;
            this.rewardPoints = rewardPoints;
            this.destroyIndestructibles = destroyIndestructibles;
        }
    }
}
