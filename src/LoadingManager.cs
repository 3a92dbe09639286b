using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches scenes with the loading transition: the exit events, a wait in real time for the exit
/// animations, the load, then the enter events once the new scene's objects have started. Each
/// state is set before its event is raised, so late listeners can tell what they missed.
/// </summary>
public class LoadingManager : MonoBehaviour
{
  #region [VARIABLES]
  public static event PreSceneEnter BeforeEnteringScene;
  public static event OnSceneEnter EnteringScene;
  public static event PostSceneEnter AfterEnteringScene;
  public static event OnSceneReady SceneIsReady;
  public static event PreSceneExit BeforeExitingScene;
  public static event OnSceneExit ExitingScene;
  public static event PostSceneExit AfterExitingScene;
  public static event OnLoadEnter EnteringLoad;
  public static event OnLoadExit ExitingLoad;

  public static SceneLoadState CurrentLoadState { get; private set; }

  /// <summary>
  /// Backgrounds kept from the scene being left; the next scene fades them out as it enters.
  /// </summary>
  public static List<LoadableObject> Background = new List<LoadableObject>();

  /// <summary>
  /// The scene that was active before the last switch.
  /// </summary>
  public static string lastScene;

  public static LoadingManager Instance { get; private set; }

  /// <summary>
  /// Real seconds given to the exit and enter animations of each step.
  /// </summary>
  [SerializeField] private float m_transitionTime = 1.0f;

  /// <summary>
  /// Real seconds the loading screen stays when a switch asks for it.
  /// </summary>
  [SerializeField] private float m_minimumLoadTime = 1.0f;

  private bool m_switching;
  #endregion [VARIABLES]

  #region [INIT]
  private void Awake()
  {
    // The first manager is kept; a copy from the first scene loaded again destroys itself.
    if (Instance != null)
    {
      Destroy(gameObject);
      return;
    }
    Instance = this;
    SceneManager.sceneLoaded += OnSceneLoaded;
  }

  private void OnDestroy()
  {
    SceneManager.sceneLoaded -= OnSceneLoaded;
  }
  #endregion [INIT]

  #region [PUBLIC_FUNCS]
  /// <summary>
  /// Leaves the active scene for the given one; with showLoading the loading states and events
  /// run between the two. A request made while a switch runs is ignored.
  /// </summary>
  public void SwitchToScene(string scene, bool showLoading = false)
  {
    if (m_switching)
    {
      return;
    }
    m_switching = true;
    StartCoroutine(Switch(scene, showLoading));
  }
  #endregion [PUBLIC_FUNCS]

  #region [COROUTINES]
  private IEnumerator Switch(string scene, bool showLoading)
  {
    lastScene = SceneManager.GetActiveScene().name;

    Raise(SceneLoadState.PRE_EXITING_SCENE, BeforeExitingScene);
    yield return new WaitForSecondsRealtime(m_transitionTime);
    Raise(SceneLoadState.EXITING_SCENE, ExitingScene);
    yield return new WaitForSecondsRealtime(m_transitionTime);
    Raise(SceneLoadState.POST_EXITING_SCENE, AfterExitingScene);

    if (showLoading)
    {
      CurrentLoadState = SceneLoadState.SWITCHING_TO_LOAD;
      Raise(SceneLoadState.ENTERING_LOAD, EnteringLoad);
    }

    CurrentLoadState = SceneLoadState.RUNNING_LOAD;
    yield return SceneManager.LoadSceneAsync(scene);

    if (showLoading)
    {
      CurrentLoadState = SceneLoadState.WAITING_FOR_LOAD_TIME;
      yield return new WaitForSecondsRealtime(m_minimumLoadTime);
      Raise(SceneLoadState.EXITING_LOAD, ExitingLoad);
    }

    yield return EnterScene();
  }

  /// <summary>
  /// The entering half, also run for a scene loaded without a switch (the first scene, or a
  /// direct SceneManager load). Switch requests are ignored until it ends.
  /// </summary>
  private IEnumerator EnterScene()
  {
    // One frame, so the new scene's objects have run Start.
    yield return null;

    Raise(SceneLoadState.PRE_ENTERING_SCENE, BeforeEnteringScene);

    // The kept backgrounds fade out now; new ones register themselves while entering.
    List<LoadableObject> kept = new List<LoadableObject>(Background);
    Background.Clear();
    foreach (LoadableObject background in kept)
    {
      if (background != null)
      {
        background.UnloadBackground();
      }
    }

    Raise(SceneLoadState.ENTERING_SCENE, EnteringScene);
    yield return new WaitForSecondsRealtime(m_transitionTime);
    Raise(SceneLoadState.POST_ENTERING_SCENE, AfterEnteringScene);
    m_switching = false;
    Raise(SceneLoadState.RUNNING_SCENE, SceneIsReady);
  }
  #endregion [COROUTINES]

  #region [SCENE_MNGMNT]
  private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
  {
    if (!m_switching)
    {
      m_switching = true;
      StartCoroutine(EnterScene());
    }
  }

  /// <summary>
  /// Sets the state, then raises the event.
  /// </summary>
  private static void Raise(SceneLoadState state, Delegate loadEvent)
  {
    CurrentLoadState = state;
    Debug.Log("LoadingManager: " + state);
    if (loadEvent != null)
    {
      loadEvent.DynamicInvoke();
    }
  }
  #endregion [SCENE_MNGMNT]
}
