using UnityEngine;

public class SpecialDefinitionsManager : MonoBehaviour
{
    public static SpecialDefinitionsManager Instance { get; private set; }

    bool debugSwitch = true;

    // Use this for initialization
    void Awake()
    {
        // If an instance exists, this newer component is destroyed and Instance is left unchanged.
        if (Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// Always false.
    /// </summary>
    public bool HasSpecialDefinition()
    {
        // Special Brick does not exist anymore.
        return false;
    }

    void Start()
    {

    }
}
