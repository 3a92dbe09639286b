/*
 * Gives other code the panel's scene-change button and lets callers set its label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanelElement : MonoBehaviour
{
	[SerializeField] private ButtonBack m_changeSceneButton;
	[SerializeField] private Text m_text;
	
	public ButtonBack ChangeSceneButton
	{
		get
		{
			return m_changeSceneButton;
		}
	}

	public void SetText(string inText)
	{
		m_text.text = inText;
	}
}
