/*
 * Keeps a single instance reachable through Instance; a later copy destroys its own GameObject in
 * Awake, leaving the first one in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class LanguageDebug : MonoBehaviour 
{
    public static LanguageDebug Instance{ get { return instance; } }
    private static LanguageDebug instance;

    private bool showButtons = false;

    public void Awake()
    {
        if(instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void Start()
    {
        showButtons = false;
    }
}
