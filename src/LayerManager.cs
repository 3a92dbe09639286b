/*
 * Builds and tracks a vertical stack of brick layers under this object, from the current level's
 * layer prefabs or, in infinite mode, from randomly chosen prefabs. Start must run before
 * LoadLayers, because LoadLayers reads currentLevel and falls back to infinite mode while it is
 * null. Layers report back through removeLayer, which wakes a hidden layer, refills infinite mode
 * when it runs low, completes level and tutorial levels when the stack empties, and clears
 * Invulnerable on the two lowest layers. It also serves crack sprites, brick sounds and explosion
 * prefabs to the layers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LayerManager : MonoBehaviour {

    [SerializeField]
    public float LayerScale = 1f;

    [SerializeField]
    public Sprite[] BrickCracks;

    [SerializeField]
    public AudioSource[] BrickSounds;

    [SerializeField]
    public AudioSource[] BrickSoundsIndestructible;

    [SerializeField]
    public AudioSource BrickSoundRequired;

    [SerializeField]
    public AudioSource BrickLayerShake;

    [SerializeField]
    public AudioSource BrickLayerPof;

    [SerializeField]
    public BrickExplosion explosionPrefab;

    [SerializeField]
    public BrickExplosion explosiveBrickExplosionPrefab;

    [SerializeField]
    int layersNumber;
    [SerializeField]
    GameObject layerStandCollider;

    [SerializeField]
    public List<GameObject> prefabBrickLayerList;

    /// <summary>
    /// Kept in stacking order, bottom first; only indexes 0 and 1 are left vulnerable.
    /// </summary>
    [HideInInspector]
    List<BrickLayer> brickLayerList; //we need this to know if a Layer should be reactivated and other things

    Vector3 nextLayerPos;
    LevelObject currentLevel;

    private bool layersLoaded = false;
    public bool LayersLoaded { get { return layersLoaded; } }

    [SerializeField]
    private int layersNumberInInfinite = 10;

    [SerializeField]
    private ParticleSystem m_dust;

	// Use this for initialization
	void Start() {
        currentLevel = LevelManager.Instance.CurrentLevel();
    }

    /// <summary>
    /// Waits on Time.realtimeSinceStartup, so the delay ignores Time.timeScale and still ends while
    /// the game is paused.
    /// </summary>
    System.Collections.IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    System.Collections.IEnumerator ShowBrickTutorials()
    {
        // Defers the check to the end of the frame in which the coroutine starts.
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < brickLayerList.Count; ++i)
        {
            var layer = brickLayerList[i].GetComponent<BrickLayer>();

            // Scans from the bottom layer up and shows at most one tutorial per call; within a
            // layer the required-brick tutorial wins over the explosive one, and each flag is set
            // so it is shown only once.
            if (layer.HaveRequiredBricks && !UserManager.PlayerInfo.CompletedRequiredBrickTutorial)
            {
                TutorialManagerUI.Instance.ShowTutorial(TutorialManagerUI.Type.REQUIRED);
                UserManager.PlayerInfo.CompletedRequiredBrickTutorial = true;
                break;
            } 
            else if (layer.HaveExplosiveBricks && !UserManager.PlayerInfo.CompletedExplosiveBrickTutorial)
            {
                TutorialManagerUI.Instance.ShowTutorial(TutorialManagerUI.Type.EXPLOSIVE);
                UserManager.PlayerInfo.CompletedExplosiveBrickTutorial = true;
                break;
            }
        }
    }

    public void LoadLayers()
    {
        if (currentLevel == null)
        {
            Debug.LogError("ERROR: Level ID not found. Cannot load level. Are you sure there is a level loaded? If there is, is it added to a world?");
            BuildLayersInfiniteMode();
        }
        else
        {
            switch (currentLevel.mode)
            {
                case LevelManager.MODE.LEVEL:
                    LoadLevel();
                    StartCoroutine(ShowBrickTutorials());
                    break;

                case LevelManager.MODE.KICKS:
                case LevelManager.MODE.TUTORIAL:
                    LoadLevel();
                    if (!UserManager.PlayerInfo.CompletedTutorial)
                    {
                        TutorialManagerUI.Instance.ShowTutorial(TutorialManagerUI.Type.HOLD);
                    }
                    break;

                case LevelManager.MODE.INFINITE:
                    BuildLayersInfiniteMode();
                    break;
            }
        }
        // Set in every branch, including the fallback, so LayersLoaded only says loading ran, not
        // that a level was found.
        LevelManager.Instance.HasStarted = true;
        layersLoaded = true;
    }

    void LoadLevel()
    {
        brickLayerList = new List<BrickLayer>();
        nextLayerPos = new Vector3(0, brickLayerList.Count * layerStandCollider.transform.localPosition.y + 0.5f, 0);

        for (int i = 0; i < currentLevel.layers.Length; i++)
        {
            GameObject layerObject = Instantiate(currentLevel.layers[i], transform);

            // Layer i sits at i + collider y + 0.5; with a collider y of 0.3, layer 2 goes to 2.8.
            nextLayerPos.y = brickLayerList.Count * 1 + layerStandCollider.transform.localPosition.y + 0.5f;
            layerObject.transform.localPosition = nextLayerPos;
            layerObject.transform.localScale = new Vector3(LayerScale, LayerScale, LayerScale);
            
            brickLayerList.Add(layerObject.GetComponent<BrickLayer>());
            brickLayerList[brickLayerList.Count - 1].layerManager = this;
            // Only the first two layers (i = 0 and 1) can be hit at first; removeLayer unlocks the
            // next ones as layers go.
            if(i > 1)
            {
                brickLayerList[brickLayerList.Count - 1].Invulnerable = true;
            }
            
        }
    }

    void BuildLayersInfiniteMode()
    {
        brickLayerList = new List<BrickLayer>();
        nextLayerPos = new Vector3(0, 0, 0);

        for (int i = 0; i < layersNumberInInfinite; i++)
        {
            // Needs a non-empty prefab list with at least one prefab marked available in infinite
            // mode; otherwise the modulo divides by zero or the do-while never exits.
            int prefabIndex = Random.Range(0, prefabBrickLayerList.Count);

            BrickLayer layer = null;
            do {
                // The increment runs before the check, so the search starts one past the random
                // index and wraps: with 4 prefabs and a roll of 3, prefab 0 is tried first.
                prefabIndex = ++prefabIndex % prefabBrickLayerList.Count;
                layer = prefabBrickLayerList[prefabIndex].GetComponent<BrickLayer>();
            } while (!layer.isAvailableInInfiniteMode);

            GameObject layerObject = Instantiate(prefabBrickLayerList[prefabIndex]);

            layerObject.transform.parent = this.transform;
            nextLayerPos.y = brickLayerList.Count * 1f + 1f;
            layerObject.transform.localPosition = nextLayerPos;
            layerObject.transform.localScale = new Vector3(LayerScale, LayerScale, LayerScale);
            brickLayerList.Add(layerObject.GetComponent<BrickLayer>());
            brickLayerList[brickLayerList.Count - 1].layerManager = this;
            if(i > 1)
            {
                brickLayerList[brickLayerList.Count - 1].Invulnerable = true;
            }

        }

    }

    public void removeLayer(BrickLayer brickLayer)
    {
        brickLayerList.Remove(brickLayer);

        // FirstOrDefault returns null if the item isn't found :)
        BrickLayer toBeActivated = brickLayerList.FirstOrDefault(l => !l.gameObject.activeSelf);
        // Only the first inactive layer in list order is woken, so each removal reveals at most
        // one hidden layer.
        if (toBeActivated != null)
        {
            toBeActivated.gameObject.SetActive(true);
        }

        // No level means LoadLayers fell back to infinite mode.
        if (currentLevel == null || currentLevel.mode == LevelManager.MODE.INFINITE)
        {
            // Integer division: with the default of 10, a refill happens once fewer than 5 layers
            // remain, and then a full 10 more are added.
            if (brickLayerList.Count < layersNumberInInfinite / 2)
            {
                for (int i = 0; i < layersNumberInInfinite; i++)
                {
                    int prefabIndex = Random.Range(0, prefabBrickLayerList.Count);

                    BrickLayer layer = null;
                    do {
                        prefabIndex = ++prefabIndex % prefabBrickLayerList.Count;
                        layer = prefabBrickLayerList[prefabIndex].GetComponent<BrickLayer>();
                    } while (!layer.isAvailableInInfiniteMode);

                    GameObject layerObject = Instantiate(prefabBrickLayerList[prefabIndex]);

                    layerObject.transform.parent = this.transform;
                    // New layers stack from the current count: with 4 layers left the first new
                    // one goes to y 4.5, the next to 5.5.
                    nextLayerPos.y = brickLayerList.Count * 1f + 0.5f;
                    layerObject.transform.localPosition = nextLayerPos;
                    layerObject.transform.localScale = new Vector3(LayerScale, LayerScale, LayerScale);
                    brickLayerList.Add(layerObject.GetComponent<BrickLayer>());
                    brickLayerList[brickLayerList.Count - 1].layerManager = this;
                    // Every refill layer starts invulnerable; the loop at the end of this method
                    // unlocks whichever land in the first two slots.
                    brickLayerList[brickLayerList.Count - 1].Invulnerable = true;
                }
            }
        }

        // KICKS and INFINITE levels never complete here; the IsGameFinished check keeps a finished
        // game from being completed again.
        if (currentLevel != null && (currentLevel.mode == LevelManager.MODE.LEVEL || currentLevel.mode == LevelManager.MODE.TUTORIAL))
        {
            if(brickLayerList.Count <= 0 && !LevelManager.Instance.IsGameFinished)
            {
                LevelManager.Instance.LevelCompleted();
                Destroy(gameObject);
                return;
            }
            
        }

        for (int i = 0; i < 2 && i<brickLayerList.Count; i++)
        {
            brickLayerList[i].Invulnerable = false;
        }
    }

    public Sprite GetCrack(string crackName)
    {
        for (int i = 0; i < BrickCracks.Length; i++)
        {
            if (BrickCracks[i] != null)
            {
                // Two-argument string.Compare is case-sensitive and culture-sensitive; null slots
                // are skipped, and null is returned when no name matches.
                if (string.Compare(BrickCracks[i].name, crackName) == 0)
                {
                    return BrickCracks[i];
                }
            }
        }

        return null;
    }

    public void ExplosiveBrickVisuals(Vector3 position, float radius)
    {
        // Make it do the fancy look (like the simple explosion):
        BrickExplosion newExplosion = explosiveBrickExplosionPrefab.Spawn(position, Quaternion.identity);

        // The radius is set and Explode is called only when Spawn returns an instance.
        if (newExplosion)
        {
            newExplosion.EnforceRadius(radius);
            newExplosion.Explode();
        }
    }
}
