/*
 * Shows the lives count in a Text, driven by LevelManager's lives-changed event only while this
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lifes : MonoBehaviour 
{
    [SerializeField]
    private Text m_text;

    #region MonoBehaviour
    void OnEnable()
    {
        LevelManager.OnLivesAmountChanged += OnLivesAmountChanged;
    }

    void OnDisable()
    {
        LevelManager.OnLivesAmountChanged -= OnLivesAmountChanged;
    }
    #endregion

    private void OnLivesAmountChanged(int lives)
    {  
        m_text.text = lives.ToString();
    }
}
