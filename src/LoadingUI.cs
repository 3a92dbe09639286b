using UnityEngine;

/// <summary>
/// Shows a loading banner during scene changes; the animator's Loading bool drives it and blocks
/// input meanwhile.
/// </summary>
public class LoadingUI : MonoBehaviour
{
  #region [VARIABLES]
  public static LoadingUI Instance { get; private set; }
  [SerializeField] private Animator m_loadingAnimator;
  [SerializeField] private CanvasGroup m_canvasGroup;

  #endregion [VARIABLES]

  #region [INIT]
  private void Awake()
  {
    // Keeps one instance; the duplicate component is removed but its GameObject stays.
    if (Instance != null)
    {
      Destroy(this);
      return;
    }
    Instance = this;

    LoadingManager.BeforeExitingScene += BeforeExitingScene;
    LoadingManager.SceneIsReady += SceneIsReady;

  }

  /// <summary>
  /// Destroy this instance.
  /// </summary>
  private void OnDestroy()
  {
    // A duplicate removed in Awake leaves the kept instance registered.
    if (Instance == this)
    {
      Instance = null;
    }

    LoadingManager.SceneIsReady -= SceneIsReady;
    LoadingManager.BeforeExitingScene -= BeforeExitingScene;
  }

  private void Start()
  {

  }

  private void Update()
  {

  }
  #endregion [INIT]

  #region [PUBLIC_FUNCS]
  /// <summary>
  /// Loads the "Loading" UI element in from side.
  /// </summary>
  private void BeforeExitingScene()
  {
    m_loadingAnimator.SetBool("Loading", true);
    // Blocks taps on the scene while it unloads.
    m_canvasGroup.blocksRaycasts = true;
  }

  /// <summary>
  /// Removes the "Loading" UI element from on screen.
  /// </summary>
  private void SceneIsReady()
  {
    m_loadingAnimator.SetBool("Loading", false);
  }

  /// <summary>
  /// Wait for the animation to finish exiting the scene.
  /// </summary>
  public void EndLoadingIn()
  {
    LoadingManager.BeforeExitingScene -= BeforeExitingScene;
  }

  /// <summary>
  /// Wait for the animation to finish removing the "Loading" UI.
  /// </summary>
  public void EndLoadingOut()
  {
    LoadingManager.BeforeExitingScene += BeforeExitingScene;
    // Input is released only when the banner has fully left.
    m_canvasGroup.blocksRaycasts = false;
  }
  #endregion [PUBLIC_FUNCS]
}
