/*
 * Shared holder for the map's pod and star sprites and the level-start sound, reached through
 * Instance; Start turns the sound template into an AudioSource.
 */
using UnityEngine;

public class MapElementHelper : MonoBehaviour
{
    public static MapElementHelper Instance { get; private set; }

    public Sprite UnlockedPodSprite;
    public Sprite LockedPodSprite;
    public Sprite SpecialPodSprite;

    public Sprite StarLevel0;
    public Sprite StarLevel1;
    public Sprite StarLevel2;
    public Sprite StarLevel3;

    public AudioSourceTemplate LevelStartSound;
    public AudioSource LevelStartSource { get; private set; }
    
    private void Awake()
    {
        if (Instance != null) {
            // Only the older component is destroyed, not its GameObject.
            Destroy(Instance);
        }

        Instance = this; 
    }

    private void Start()
    {
        LevelStartSource = AudioManager.Instance.InstantiateSFX(LevelStartSound, gameObject);
        LevelStartSound = null;
    }
        
}
