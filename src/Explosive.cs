using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blows up the bricks within explosionRadius. On an explosive brick it goes off as its
/// ExplosiveType says: when a ball hits the brick, or when the brick is destroyed. On the ball it
/// is armed by enabling it (Ball.EnableExplosiveBall) and goes off on every brick the ball hits
/// while enabled; that blast counts as a power-up explosion, which also breaks indestructible
/// bricks.
/// </summary>
public class Explosive : MonoBehaviour
{
    #region INSPECTOR
    [SerializeField]
    public float explosionRadius = 0.5f;

    /// <summary>
    /// Only read on a brick; the ball's explosive always goes off on hit.
    /// </summary>
    [SerializeField]
    private ExplosiveType m_type = ExplosiveType.OnDestroy;

    /// <summary>
    /// Seconds before the bricks in the blast are removed (DelayedExplosion's delay).
    /// </summary>
    [SerializeField]
    private float m_explosionDelay = 0.1f;
    #endregion

    /// <summary>
    /// The brick this explosive sits on; null on the ball.
    /// </summary>
    private Brick m_brick;

    #region LIFE_CYCLE
    void Awake()
    {
        m_brick = GetComponent<Brick>();
    }

    /// <summary>
    /// Unity sends collisions to the brick's scripts, this one included. The ball's explosive sits
    /// on a child without a collider and is called through Ball.OnBrickHit instead.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        OnHit(1);
    }

    /// <summary>
    /// OnDestroy also runs when the level ends (the layers are destroyed with the LayerManager) and
    /// when the scene is left, so the brick goes off only while the level is being played.
    /// </summary>
    void OnDestroy()
    {
        if (m_brick != null && m_type == ExplosiveType.OnDestroy && enabled &&
            LevelManager.Instance.IsRunning && LoadingManager.CurrentLoadState == SceneLoadState.RUNNING_SCENE)
        {
            Explode(false);
        }
    }
    #endregion

    #region EXPLOSION
    /// <summary>
    /// Called for every brick hit, whether or not the component is enabled: only an enabled
    /// explosive goes off. Any hit sets it off, whatever the damage.
    /// </summary>
    public void OnHit(int damage)
    {
        if (!enabled)
        {
            return;
        }

        if (m_brick == null)
        {
            Explode(true);
        }
        else if (m_type == ExplosiveType.OnHit)
        {
            Explode(false);
        }
    }

    /// <summary>
    /// Sound, visuals, and then every brick whose collider meets the circle gets ExplodeBrick
    /// (LevelManager.DelayedExplosion keeps only objects on the brick layer).
    /// </summary>
    private void Explode(bool isCausedByPowerUp)
    {
        Vector3 position = transform.position;

        Collider2D[] colliders = Physics2D.OverlapCircleAll(position, explosionRadius);
        List<GameObject> targets = new List<GameObject>();
        for (int i = 0; i < colliders.Length; i++)
        {
            targets.Add(colliders[i].gameObject);
        }

        LevelManager.Instance.SoundBrickExplosion();

        // A brick knows its layer manager; the ball has no reference to it.
        LayerManager layerManager = m_brick != null ? m_brick.layer.layerManager : FindObjectOfType<LayerManager>();
        layerManager.ExplosiveBrickVisuals(position, explosionRadius);

        LevelManager.Instance.DelayedExplosion(targets, m_explosionDelay, isCausedByPowerUp);
    }
    #endregion
}
