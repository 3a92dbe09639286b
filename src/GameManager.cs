using UnityEngine;

/// <summary>
/// Lives for the whole game and keeps the length of the play session.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Whole seconds since the session started.
    /// </summary>
    public int SessionLength { get { return (int)(Time.realtimeSinceStartup - m_sessionStart); } }

    private float m_sessionStart;

    private void Awake()
    {
        // The first manager is kept; a copy from the first scene loaded again destroys itself.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        m_sessionStart = Time.realtimeSinceStartup;
    }
}
