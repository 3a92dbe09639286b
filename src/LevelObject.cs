/*
 * Level asset: the brick layer prefabs, lives, the three star thresholds and links to the levels
 * it unlocks. At runtime LevelManager fills in world and levelInfo, and LevelCompleted reads the
 * thresholds and nextLevels. GetBrickValue and GetBrickInfo count the bricks in the layers,
 * inactive ones included, to work out per-brick points and summary stats.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelObject : ScriptableObject
{
    public int id;
    public GameObject[] layers;
    public string levelName = "Level";
    public int lives = 3;
    public int style;

    public DIFFICULTY difficulty = DIFFICULTY.MEDIUM;

    /// <summary>
    /// The first star threshold. It is also the total divided among the bricks in GetBrickValue.
    /// </summary>
    public int levelValue = 300;
    public int starScore2 = 500;
    public int starScore3 = 700;

    public Collectible.TYPE collectible;

    [SerializeField]
    public LevelManager.MODE mode = LevelManager.MODE.LEVEL;

    //ONLY TO ACCESS IN THE CODE;
    [HideInInspector]
    public WorldObject world;

    //ONLY TO ACCESS IN THE CODE;
    [HideInInspector]
    public t_Level levelInfo;

    /// <summary>
    /// LevelCompleted sets each of these from LOCKED, or from status 0, to UNLOCKING.
    /// </summary>
    public List< LevelObject > nextLevels;

    [HideInInspector]
    public List< LevelObject > prevLevels;

    [HideInInspector]
    public Vector2 position;

    [HideInInspector]
    public bool used = false;

    public Sprite bgSprite;
    public Sprite levelSprite;

    /// <summary>
    /// Uses the world asset's name rather than worldName, so world must be set first by
    /// LevelManager.GetLevelsInfo. A world asset named W1 and a level named L3 give "W1.L3".
    /// </summary>
    public string LevelAssetName
    {
        get
        {
            return world.name + "." + name;       
        }
    }

    /// <summary>
    /// Points per brick come from levelValue divided by the brick count, with a minimum of 1. For
    /// example, 300 / 120 bricks gives 2, while 300 / 400 bricks gives 0 and so returns 1.
    /// </summary>
    public int GetBrickValue()
    {
        int brickCount = 0;

        for ( int i = 0; i < layers.Length; i++ )
        {
            Brick[] bricks = layers[ i ].GetComponentsInChildren< Brick >( true );
            brickCount += bricks.Length;
        }

        if ( brickCount == 0 )
        {
            return 1;
        }

        int newBrickValue = levelValue / brickCount;

        if ( newBrickValue == 0 )
        {
            return 1;
        }

        return newBrickValue;
    }

    /// <summary>
    /// A level with no previous levels is never locked. Otherwise, status 0 counts as LOCKED.
    /// </summary>
    public bool IsLocked()
    {
        if ( prevLevels == null || prevLevels.Count == 0 )
        {
            return false;
        }

        if ( levelInfo.Status == (int)t_LevelStatus.LOCKED || levelInfo.Status == 0 )
        {
            return true;
        }

        return false;
    }

    public struct t_LevelBrickInfo
    {
        public int layerCount;
        public float avgLayerFallPerBrick;
        public float avgPowerUpDropRate;
        public float avgPowerDownDropRate;
        public int brickCount;
        public int brickPowerUpCount;
        public int brickInvulnerableCount;
        public int brickLifeSum;
        public int brickRequiredCount;
        public int brickRequiredLifeSum;
        public int brickExplosiveCount;
        public float avgBrickExplosionRadius;
    }

    /// <summary>
    /// The rates and fall percentage are summed weighted by each layer's brick count and then
    /// divided by the total, which gives per-brick averages. For example, 10 bricks at 0.2 and 30
    /// at 0.1 give 5 / 40 = 0.125. A null layer or missing BrickLayer returns the totals gathered
    /// so far. With no bricks at all, the float division 0 / 0 gives NaN.
    /// </summary>
    public t_LevelBrickInfo GetBrickInfo()
    {
        t_LevelBrickInfo result;
        result = new t_LevelBrickInfo();

        result.layerCount = layers.Length;

        for ( int i = 0; i < layers.Length; i++ )
        {
            if ( layers[i] == null )
			{
                Debug.LogError("Layer " + i + " is null.");
                return result;
			}

            BrickLayer layer = layers[ i ].GetComponent<BrickLayer>();

            if ( layer == null )
            {
                Debug.LogError(layers[i].gameObject.name + " is null.");
                return result;
            }       

            Brick[] bricks = layers[ i ].GetComponentsInChildren< Brick >( true );

            result.brickCount += bricks.Length;

            result.avgPowerUpDropRate += layer.randomPowerUpRatio * bricks.Length;
            result.avgPowerDownDropRate += layer.randomPowerDownRatio * bricks.Length;
            result.avgLayerFallPerBrick += layer.fallPercentage * bricks.Length;

            foreach( Brick brick in bricks )
            {
                if ( brick.rewardType != Collectible.TYPE.NONE )
                {
                    result.brickPowerUpCount ++;
                }

                if ( brick.indestructible )
                {
                    result.brickInvulnerableCount ++;
                }

                if ( brick.isRequired )
                {
                    result.brickRequiredCount ++;
                    result.brickRequiredLifeSum += brick.hpMax;
                }

                result.brickLifeSum += brick.hpMax;
            }

            Explosive[] explosives = layers[ i ].GetComponentsInChildren< Explosive >( true );

            result.brickExplosiveCount += explosives.Length;

            foreach( Explosive explosive in explosives )
            {
                result.avgBrickExplosionRadius += explosive.explosionRadius;            
            }
        }

        result.avgLayerFallPerBrick /= result.brickCount;
        result.avgPowerUpDropRate /= result.brickCount;
        result.avgPowerDownDropRate /= result.brickCount;

        // The radius is averaged over explosives only, and is left at 0 when there are none.
        if ( result.brickExplosiveCount > 0 )
        {
            result.avgBrickExplosionRadius /= result.brickExplosiveCount;
        }

        return result;
    }

}
