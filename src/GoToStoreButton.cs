using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Button))]
public class GoToStoreButton : MonoBehaviour
{
    public enum Type
    {
        ASSIST_STORE,
        CANDY_STORE
    }

    [SerializeField]
    private Type m_type;

    /// <summary>
    /// Static so the request survives the scene load into Level_Menu and can be read there by
    /// ShouldOpenStore.
    /// </summary>
    private static bool s_shouldOpenStore;
    private static Type s_storeType;

    public static UnityAction<Type> OnGoToStoreButtonClicked;

    public Type StoreButtonType
    {
        get { return m_type; }
    }

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { 
            GoToStore();
        });
    }

    /// <summary>
    /// Records the store type before hiding the popup canvas, then either opens it now or leaves it
    /// pending for the menu scene.
    /// </summary>
    public void GoToStore()
    {
        s_storeType = m_type;

        PopupCanvasManager.Instance.HideCanvas();
        if (SceneManager.GetActiveScene().name.Equals("Level_Menu"))
        {
            // Invoked without a null check, so some listener must be subscribed whenever this runs
            // in Level_Menu.
            OnGoToStoreButtonClicked(m_type);
        }
        else
        {
            s_shouldOpenStore = true;
            LoadingManager.Instance.SwitchToScene("Level_Menu", true);
        }
    }

    /// <summary>
    /// Determines if should open store and sets the type of the store to the type provided in parameter.
    /// </summary>
    /// <returns><c>true</c>, if open store was shoulded, <c>false</c> otherwise.</returns>
    public static bool ShouldOpenStore(out Type type)
    {
        // Type is assigned even when false is returned, so it holds the last requested type, not a
        // fresh one.
        type = s_storeType;
        if (!s_shouldOpenStore)
        {
            return false;
        }

        s_shouldOpenStore = false;
        return true;
    }
}
