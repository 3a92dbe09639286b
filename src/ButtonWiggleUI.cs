/*
 * Raises the click listeners of this GameObject's Button whenever EndWiggle is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonWiggleUI : MonoBehaviour
{
    Button m_button;

    private void Awake()
    {
        // RequireComponent keeps a Button on this object, so this lookup finds one.
        m_button = GetComponent<Button>();
    }
    public void EndWiggle()
    {
        m_button.onClick.Invoke();
    }
}
