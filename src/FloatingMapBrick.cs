using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FloatingMapBrick : MonoBehaviour 
{
	[SerializeField] MaskableGraphic[] m_bricks;

    [SerializeField] int m_startFadeAt;
    [SerializeField] int m_finishFadeAt;

	IEnumerator Start () 
	{
		if(m_bricks.Length == 0)
		{
			Destroy(gameObject);
			yield break;
		}

		// Waits one frame so UserManager's Awake has loaded PlayerInfo before CompletedStages is
		// read.
		yield return null; // sync with UserManager

		int completedStages = UserManager.PlayerInfo.CompletedStages;
		if(completedStages >= m_finishFadeAt)
		{
			DestroyBricks();
		}
		else if(completedStages > m_startFadeAt)
		{
			// Fraction of the way from start to finish still left, so the bricks fade out as stages
			// are completed, e.g. start 2, finish 6, 5 completed gives 0.25.
			float alpha = m_finishFadeAt - completedStages;
            alpha /= m_finishFadeAt - m_startFadeAt;

			for(int i = 0; i < m_bricks.Length; ++i)
			{
				SetBrickAlpha(i, alpha);
			}
		}
	}

	private void SetBrickAlpha(int index, float alpha)
	{
		// Scales the brick's own alpha rather than replacing it.
		Color color = new Color(m_bricks[index].color.r, m_bricks[index].color.g, m_bricks[index].color.b, alpha * m_bricks[index].color.a);
		m_bricks[index].color = color;
	}

	private void DestroyBricks()
	{
		for(int i = 0; i < m_bricks.Length; ++i)
		{
			Destroy(m_bricks[i].gameObject);
		}
	}
}
