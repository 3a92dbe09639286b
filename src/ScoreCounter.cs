/*
 * Each frame, displays the level's running counter: kicks, bricks broken or score, chosen at Start
 * from the current level's mode. When the value rises, it also shows "+increment" and triggers the
 * ScoreModifier animation. Without a LevelManager or a current level it falls back to points.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCounter : MonoBehaviour 
{
	enum ScoreType
	{
		NONE,
		KICKS,
		POINTS,
        BRICKS
    }

	ScoreType scoreType;

	[HideInInspector]
	int counter;

	string counterString;

	[SerializeField]
	Text textMesh;

	[SerializeField]
	Text incrementMesh;

	ScoreModifier scoreModifier;

    [SerializeField]
    Sprite PointMode;
    [SerializeField]
    Sprite KickMode;
    [SerializeField]
    Sprite BrickMode;

    int lastScore;

	#region MonoBehaviour
	void Awake()
	{
		incrementMesh.text = string.Empty;
	}

	void Start () 
	{
		counter = 0;
				
		counterString = counter.ToString();
		scoreModifier = incrementMesh.gameObject.GetComponent<ScoreModifier> ();

		textMesh.text = counterString;

        if (LevelManager.Instance == null || LevelManager.Instance.CurrentLevel() == null)
        {
            scoreType = ScoreType.POINTS;
        }
        else
        {
            switch (LevelManager.Instance.CurrentLevel().mode)
            {
                case ( LevelManager.MODE.KICKS):
                    scoreType = ScoreType.KICKS;
				break;
                case ( LevelManager.MODE.INFINITE):
                    scoreType = ScoreType.BRICKS;
                break;
                case ( LevelManager.MODE.LEVEL):
                default:
                    scoreType = ScoreType.POINTS;
                break;
            }
        }
	}

	void Update () 
	{
		UpdateScore ();
	}
    #endregion

    public void UpdateScore()
	{
		// As in Start, a scene without a LevelManager has no score to show.
		if (LevelManager.Instance == null)
		{
			return;
		}

		int value = 0;

		// POINTS has no case of its own and reaches the default, which reads Score.
		switch( scoreType )
		{
            case ( ScoreType.KICKS):
				value = LevelManager.Instance.Kicks;
			break;

            case ( ScoreType.BRICKS):
                    value = LevelManager.Instance.BlocksBroken;
            break;

            case ( ScoreType.NONE):
            default:
				value = LevelManager.Instance.Score;
			break;
		}

        // lastScore starts at 0, so the first frame with a value of 40 shows "+40".
        int increment = value - lastScore;
        lastScore = value;

        if (textMesh != null)
        {
            // The text is set from counterString before the string is updated below, so the
            // display lags the value by one frame.
            textMesh.text = counterString;
        }

        if ( counter == value ) 
		{
            return;
		}
		
		counter = value;
		counterString = counter.ToString ();

        // A drop, such as a reset to 0, updates the counter but shows no increment.
        if (increment <= 0)
        {
            return;
        }

        incrementMesh.text = "+" + increment;

        scoreModifier.AnimateScore();
	}
}
