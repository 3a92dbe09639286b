/*
 * Runs one audio manager that loops a menu theme, builds button sounds from serialized templates
 * and mutes sources by clip-name prefix to match the player's settings. Awake sets up the
 * singleton, the theme source and the shared-source cache. Start then turns the button templates
 * into sources through InstantiateSFX, which needs that cache. Mute state is reapplied on every
 * active-scene change and on each SettingsManager toggle event. The theme is enabled only when
 * LoadingManager reports a ready scene whose name is in a fixed list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

[Serializable]
public class AudioSourceTemplate
{
  public AudioClip Clip;
  public bool PlayOnAwake;
  [Range(0.0f, 1.0f)] public float Volume = 1.0f;

  /// <summary>
  /// Sums the hashes of the clip name and the text of the flag and volume, so two templates with
  /// the same clip name, flag and volume give the same key and share one source in InstantiateSFX;
  /// Clip must be non-null, which InstantiateSFX checks first.
  /// </summary>
  public override int GetHashCode()
  {
    return Clip.name.GetHashCode() + PlayOnAwake.ToString().GetHashCode() + Volume.ToString().GetHashCode();
  }
}

[Serializable]
public class ButtonSFXTemplate
{
  public ButtonSFX Type;
  public AudioSourceTemplate Template;
}

public class AudioManager : MonoBehaviour
{
  #region [VARIABLES]
  /// <summary>
  /// Set by the first Awake; a later copy removes only its own component and leaves this unchanged.
  /// </summary>
  public static AudioManager Instance { get; private set; }
  [SerializeField] private AudioClip m_levelMenuThemeSongClip;
  [SerializeField] private ButtonSFXTemplate[] m_buttonTemplates;

  private AudioSource m_levelMenuThemeSongSource;
  private AudioSource m_musicToFadeIn;
  private GameObject m_audioParent;
  private Dictionary<ButtonSFX, AudioSource> m_buttonSources;
  private Dictionary<int, AudioSource> m_audioManagerSources;
  #endregion [VARIABLES]

  #region [INIT]
  // Use this for initialization
  private void Awake()
  {
    if (Instance != null)
    {
      Destroy(this);
      return;
    }
    Instance = this;

    SceneManager.activeSceneChanged += SceneChanged;

    // Shared sources made by InstantiateSFX without a parent are added to this child object.
    m_audioParent = new GameObject();
    m_audioParent.name = "AudioParent";
    m_audioParent.transform.SetParent(transform);

    m_levelMenuThemeSongSource = gameObject.AddComponent<AudioSource>();
    m_levelMenuThemeSongSource.clip = m_levelMenuThemeSongClip;
    m_levelMenuThemeSongSource.loop = true;
    // The theme is started and then disabled until OnSceneIsReady enables it for a menu scene.
    m_levelMenuThemeSongSource.Play();
    m_levelMenuThemeSongSource.enabled = false;

    m_audioManagerSources = new Dictionary<int, AudioSource>();

    // Applies the current settings to every source found at startup.
    OnToggleSFX();
    OnToggleMusic();
  }

  private void OnEnable()
  {
    SettingsManager.OnToggleSFX += OnToggleSFX;
    SettingsManager.OnToggleMusic += OnToggleMusic;
    LoadingManager.SceneIsReady += OnSceneIsReady;
  }

  private void Start()
  {
    m_buttonSources = new Dictionary<ButtonSFX, AudioSource>();

    foreach (ButtonSFXTemplate buttonTemplate in m_buttonTemplates)
    {
      // Start runs after Awake, so the cache exists; each template gets a shared source, and a
      // repeated Type makes Dictionary.Add throw.
      m_buttonSources.Add(buttonTemplate.Type, Instance.InstantiateSFX(buttonTemplate.Template));
    }

    m_buttonTemplates = null;
  }

  private void SceneChanged(Scene cur, Scene next)
  {
    OnToggleSFX();
    OnToggleMusic();
  }

  private void OnDisable()
  {
    SettingsManager.OnToggleSFX -= OnToggleSFX;
    SettingsManager.OnToggleMusic -= OnToggleMusic;
    LoadingManager.SceneIsReady -= OnSceneIsReady;
  }


  #endregion [INIT]

  #region [PUBLIC_FUNCS]
  public void ChangeBgMusicVolume(float inVolume = 1.0f)
  {
    m_levelMenuThemeSongSource.volume = inVolume;
  }

  #region [AUDIO_SOURCE]
  /// <summary>
  /// Unsubscribes the swapping of background songs on the scenes.
  /// </summary>
  private void ExitingScene()
  {
    // Removes itself so that each ready scene adds exactly one handler.
    LoadingManager.ExitingScene -= ExitingScene;

    m_levelMenuThemeSongSource.enabled = false;
  }

  /// <summary>
  /// Subscribes the swapping of background songs on the scenes.
  /// </summary>
  private void OnSceneIsReady()
  {
    LoadingManager.ExitingScene += ExitingScene;

    // Only these four scene names enable the theme; any other scene disables it.
    if (SceneManager.GetActiveScene().name == "Level_Menu" ||
        SceneManager.GetActiveScene().name == "assist_store" ||
        SceneManager.GetActiveScene().name == "Settings" ||
        SceneManager.GetActiveScene().name == "candy_store")
    {
      m_levelMenuThemeSongSource.enabled = true;
    }
    else
    {
      m_levelMenuThemeSongSource.enabled = false;
    }
  }
  #endregion [AUDIO_SOURCE]

  #region [AUDIO_HANDLING]
  /// <summary>
  /// Turn background music on and off.
  /// </summary>
  private void OnToggleMusic()
  {
    AudioSource[] sources;

    if (GetAudioSources(out sources))
    {
      for (int i = 0; i < sources.Length; i++)
      {
        // Only clips named with the mus_ prefix follow the music setting, while sfx_ clips are
        // handled by OnToggleSFX.
        if (sources[i].clip != null && sources[i].clip.name.StartsWith("mus_"))
        {
          sources[i].mute = (!UserManager.PlayerInfo.IsMusicOn);
        }
      }
    }
  }

  /// <summary>
  /// Turn sound fx on and off.
  /// </summary>
  private void OnToggleSFX()
  {
    AudioSource[] sources;

    if (GetAudioSources(out sources))
    {
      for (int i = 0; i < sources.Length; i++)
      {
        if (sources[i].clip != null && sources[i].clip.name.StartsWith("sfx_"))
        {
          sources[i].mute = (!UserManager.PlayerInfo.IsSFXOn);
        }
      }
    }
  }

  /// <summary>
  /// Get the audio sources in the scene.
  /// </summary>
  /// <param name="inOutSources">References audio sources.</param>
  /// <returns>False if incorrect.</returns>
  private bool GetAudioSources(out AudioSource[] inOutSources)
  {
    // Also returns sources on inactive objects, so muting reaches objects that are not yet shown.
    inOutSources = Resources.FindObjectsOfTypeAll<AudioSource>();

    if (inOutSources == null)
    {
      return false;
    }

    return true;
  }
  #endregion [AUDIO_HANDLING]
  #region [ASSET_HANDLING]
  /// <summary>
  /// Create or reuse an audio source set up from a template.
  /// </summary>
  /// <param name="inTemplate">The template to set the source up from.</param>
  /// <param name="inParent">The object to add the source to, or null for a shared source.</param>
  public AudioSource InstantiateSFX(AudioSourceTemplate inTemplate, GameObject inParent = null)
  {
    AudioSource source = null;

    if (inTemplate != null && inTemplate.Clip != null)
    {
      if (inParent == null)
      {
        // Equal templates reuse one cached source, so its settings below are rewritten on each
        // call.
        int hash = inTemplate.GetHashCode();

        if (m_audioManagerSources.ContainsKey(hash))
        {
          source = m_audioManagerSources[hash];
        }
        else
        {
          source = m_audioParent.AddComponent<AudioSource>();
          m_audioManagerSources[hash] = source;
        }
      }
      else
      {
        source = inParent.AddComponent<AudioSource>();
      }

      source.playOnAwake = inTemplate.PlayOnAwake;
      source.clip = inTemplate.Clip;
      source.volume = inTemplate.Volume;
      // Mute always follows the SFX setting here, whatever the clip's prefix.
      source.mute = !UserManager.PlayerInfo.IsSFXOn;
    }

    return source;
  }
  #endregion [ASSET_HANDLING]

  #region [GEN_SFX]
  /// <summary>
  /// Start the SFX for the scenes.
  /// </summary>
  /// <param name="inType">The type of SFX.</param>
  /// <param name="inVolume">The SFX volume.</param>
  public void PlayButtonSFX(ButtonSFX inType, float inVolume = 1.0f)
  {
    // An unknown type plays nothing; otherwise the shared source's volume is overwritten on each
    // call, for example 0.5 stays until the next call.
    if(m_buttonSources.ContainsKey(inType))
    {
      m_buttonSources[inType].volume = inVolume;
      m_buttonSources[inType].Play();
    }
  }
  #endregion [GEN_SFX]
  #endregion [PUBLIC_FUNCS]
}
