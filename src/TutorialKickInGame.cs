/*
 * Shows a hand hint sprite once this object has stayed at the same horizontal position for longer
 * than m_timeBeforeHandTutorial. Getting a new ball reactivates it with the sprite hidden,
 * clicking the player deactivates it, and the end of the game destroys the component.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TutorialKickInGame : MonoBehaviour
{
	[SerializeField]
	float m_timeBeforeHandTutorial = 3.0f;

    #region Private members
    bool m_isStationary = false;
    float m_timeStationary;
    
    float m_lastPosition;

    SpriteRenderer m_sprite;
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        Player.OnPlayerGetNewBall += OnPlayerGetNewBall;
        Player.OnPlayerWasClicked += OnPlayerWasClicked;

        m_sprite = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        LevelManager.Instance.GameEnded += GameEnded;

        m_sprite.enabled = false;
        m_lastPosition = transform.position.x;
    }

    void LateUpdate()
    {
        // Compares absolute x, so a jump from 2 to -2 counts as staying still.
        if(Mathf.Abs(transform.position.x) != Mathf.Abs(m_lastPosition))
        {
            m_lastPosition = transform.position.x;

            if(m_isStationary)
            {
                m_isStationary = false;
                m_sprite.enabled = false;
            }
        }
        else if(!m_isStationary)
        {
            m_isStationary = true;
            m_timeStationary = Time.time;
        }

        // With the default of 3 seconds, staying still from t=10 shows the sprite on the first
        // frame after t=13.
        if(m_isStationary && (m_timeStationary + m_timeBeforeHandTutorial < Time.time))
        {
            m_sprite.enabled = true;
        }
    }

    void OnDestroy()
    {
        LevelManager.Instance.GameEnded -= GameEnded;
		Player.OnPlayerGetNewBall -= OnPlayerGetNewBall;
		Player.OnPlayerWasClicked -= OnPlayerWasClicked;
    }
    #endregion

    #region Event handling
    void OnPlayerGetNewBall()
    {
        gameObject.SetActive(true);
		m_sprite.enabled = false;
	}

	void OnPlayerWasClicked()
    {
        gameObject.SetActive(false);
        m_isStationary = false;
    }

    void GameEnded(bool hasWon)
    {
        // Removes only this component; its OnDestroy then unsubscribes, and the GameObject and
        // sprite stay as they are.
        Destroy(this);
    }
    #endregion
}
