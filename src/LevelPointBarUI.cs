/*
 * Animates the current level's score bar and places three star markers along it at their score
 * thresholds. When LoadingManager reports the scene ready, the thresholds are read from the level
 * and the markers are positioned. Each LateUpdate then eases the bar toward a score and lights
 * each star whose threshold the shown value reaches. During play that score is LevelManager's
 * Score minus TimeElapsed; after the game ends it is the victory popup's score.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPointBarUI: MonoBehaviour
{
	[SerializeField] private RectTransform m_startingPos;
	[SerializeField] private RectTransform m_endPos;
	
	[SerializeField] private Image m_star01;
	[SerializeField] private Image m_star02;
	[SerializeField] private Image m_star03;
	
	[SerializeField] private Image m_star01grey;
	[SerializeField] private Image m_star02grey;
	[SerializeField] private Image m_star03grey;
	
	[SerializeField] private Image m_barImage;

	private bool m_gameEnded = false;
	private bool m_sceneIsReady = false;

	private float m_star01Points;
	private float m_star02Points;
	private float m_star03Points;
	private float m_fullBarPoints;

	private float m_currentScore;
	private float m_targetScore;
	private float m_timePassed;


	private void Awake()
	{
		m_currentScore = m_targetScore = 0;
		m_timePassed = 0;
		m_barImage.fillAmount = 0;


		m_star01.gameObject.SetActive(false);
		m_star02.gameObject.SetActive(false);
		m_star03.gameObject.SetActive(false);

		m_sceneIsReady = false;
	}

	private void OnEnable()
	{
		LoadingManager.SceneIsReady += SceneIsReady;
		// LevelManager.Instance must already exist when this component is enabled.
		LevelManager.Instance.GameEnded += GameEnded;
	}

	private void OnDisable()
	{
		LoadingManager.SceneIsReady -= SceneIsReady;
		LevelManager.Instance.GameEnded -= GameEnded;
	}

	private void LateUpdate()
	{
		// Nothing runs before SceneIsReady, which also sets m_fullBarPoints, the divisor for the
		// fill.
		if (m_sceneIsReady)
		{
			int currentScore = m_gameEnded ? VictoryGamePopUp.Instance.CurrentScore : (int) (LevelManager.Instance.Score - LevelManager.Instance.TimeElapsed);

			// A new target restarts the easing clock, so each score change gets a fresh ramp.
			if (m_targetScore != currentScore)
			{
				m_targetScore = currentScore;
				m_timePassed = 0;
			}

			if (m_currentScore != m_targetScore)
			{
				// The lerp factor grows by a tenth of elapsed time and is applied to the
				// already-moved value, so the bar moves fast at first. After about 10 s on one
				// target, it snaps to the target.
				m_timePassed += Time.deltaTime / 10;
				m_currentScore = Mathf.Lerp(m_currentScore, m_targetScore, m_timePassed);
				m_barImage.fillAmount = m_currentScore / m_fullBarPoints;

				if (m_timePassed > 1)
				{
					m_timePassed = 0;
					m_currentScore = m_targetScore;
					m_barImage.fillAmount = m_currentScore/ m_fullBarPoints;
				}
			}

			// Stars follow the animated value, not the target, so they light as the bar passes
			// them and go dark again if the score falls.
			CheckStar(m_star01.gameObject, m_star01Points);
			CheckStar(m_star02.gameObject, m_star02Points);
			CheckStar(m_star03.gameObject, m_star03Points);
		}
	}

	private void CheckStar(GameObject inStar, float inNeeded)
	{
		if (m_currentScore >= inNeeded)
		{
			inStar.SetActive(true);
		}
		else
		{
			inStar.SetActive(false);
		}
	}

	private void GameEnded(bool inHasWon)
	{
		m_gameEnded = true;
	}

	private void SceneIsReady()
	{
		m_sceneIsReady = true;
		// The first threshold comes from levelValue and the other two from starScore2 and
		// starScore3.
		m_star01Points = LevelManager.Instance.CurrentLevel().levelValue;
		m_star02Points = LevelManager.Instance.CurrentLevel().starScore2;
		m_star03Points = LevelManager.Instance.CurrentLevel().starScore3;

		// The full bar is 5% past the third-star score, so the third star sits just short of the
		// end: a starScore3 of 1000 gives a full bar at 1050.
		m_fullBarPoints = m_star03Points * 1.05f;
		
		Vector2 total = m_startingPos.anchoredPosition - m_endPos.anchoredPosition;
		Vector2 normalized = total.normalized;
		float magnitude = total.magnitude;
		
		// Each star sits at its share of the full bar along the line from the start point toward
		// the end point. For example, 500 of 1050 points puts a star about 48% of the way.
		m_star01.rectTransform.anchoredPosition = m_startingPos.anchoredPosition - normalized * ( m_star01Points / m_fullBarPoints ) * magnitude;
		m_star02.rectTransform.anchoredPosition = m_startingPos.anchoredPosition - normalized * ( m_star02Points / m_fullBarPoints ) * magnitude;
		m_star03.rectTransform.anchoredPosition = m_startingPos.anchoredPosition - normalized * ( m_star03Points / m_fullBarPoints ) * magnitude;

		m_star01grey.rectTransform.anchoredPosition = m_star01.rectTransform.anchoredPosition;
		m_star02grey.rectTransform.anchoredPosition = m_star02.rectTransform.anchoredPosition;
		m_star03grey.rectTransform.anchoredPosition = m_star03.rectTransform.anchoredPosition;

		m_star01grey.gameObject.SetActive(true);
		m_star02grey.gameObject.SetActive(true);
		m_star03grey.gameObject.SetActive(true);
	}
}
