using UnityEngine;

public class SwitchToScene : ZaltariaButton
{
  #region [VARIABLES]
  [SerializeField] private string m_nextScene;
  #endregion [VARIABLES]

  #region [PRIVATE_FUNCS]
  /// <summary>
  /// When a button is pressed, change the scene.
  /// </summary>
  protected override void ButtonActivated()
  {
    // Passes false as the second argument of SwitchToScene.
    LoadingManager.Instance.SwitchToScene(m_nextScene, false);
  }
  #endregion [PRIVATE_FUNCS]
}
