/*
 * Copies AssistButton's latest confirm text into its label whenever enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssistConfirmPanel : MonoBehaviour 
{
	[SerializeField]
	private Text m_text;
	
	private void OnEnable()
	{
		m_text.text = AssistButton.ConfirmPanelText;
	}
}
