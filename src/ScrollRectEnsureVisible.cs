/*
 * Scrolls a ScrollRect's content so that a given item lines up with the centre of a mask rect. On
 * start it waits one frame, then centres on the map element of the last played level, if there is
 * one, and updates the first HideUIElement found. CenterOnItem converts both centres into the
 * scroll rect's local space and shifts the content by their difference, only along the enabled
 * axes. MoveToItem applies the same shift through an eased coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{ 
    public float _AnimTime = .15f;

    public bool _Snap;

    public RectTransform _MaskTransform;

    public RectTransform m_map;

    private ScrollRect mScrollRect;
    private RectTransform mScrollTransform;
    private RectTransform mContent;

    void Awake()
    {
        mScrollRect = GetComponent<ScrollRect>();

        mScrollTransform = mScrollRect.transform as RectTransform;
        mContent = mScrollRect.content;
    }
	
	IEnumerator Start()
	{
		// Resumes on the next frame, after the other objects' Start calls for this frame have run.
		yield return null;
		var lastLevel = LevelManager.Instance.lastPlayedLevel;
		
		// A value of 0 means no level was played last.
		if (lastLevel != 0)
		{
		   var items = m_map.GetComponentsInChildren<MapLevelElementUI>();
			for (int i = 0; i < items.Length; i++) 
			{
				if (items[i].Level.id == lastLevel)
				{
					CenterOnItem(items[i].GetComponent<RectTransform>());
					var levelSelectors = FindObjectsOfType<HideUIElement>();
					if (levelSelectors.Length > 0)
					{
						levelSelectors[0].UpdateElement(Vector2.zero, true);	
					}
					break;
				}
			}
		}
	}

    public void MoveToItem(RectTransform target)
    {
        CenterOnItem(target, true);
    }

    public void CenterOnItem(RectTransform target, bool shouldAnimate = false)
    {
        var itemCenterPositionInScroll = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
        var targetPositionInScroll = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_MaskTransform));
        var difference = targetPositionInScroll - itemCenterPositionInScroll;
        difference.z = 0f;

        if (!mScrollRect.horizontal)
        {
            difference.x = 0f;
        }

        if (!mScrollRect.vertical)
        {
            difference.y = 0f;
        }

        var newAnchoredPosition = mContent.anchoredPosition3D + difference;

        // With neither snap nor animation, the difference is computed but not applied; only the
        // clamp below runs.
        if(_Snap && !shouldAnimate)
        {
            mContent.anchoredPosition3D = newAnchoredPosition;
        }
        else if (shouldAnimate) 
        {
			StartCoroutine(MoveTo(newAnchoredPosition));
		}

        // Keeps the vertical normalized position within 0..1.
        if(mScrollRect.verticalNormalizedPosition < 0f)
        {
            mScrollRect.verticalNormalizedPosition = 0f; 
        }
        else if (mScrollRect.verticalNormalizedPosition > 1.0f)
        {
            mScrollRect.verticalNormalizedPosition = 1.0f;
        }
    }

	IEnumerator MoveTo(Vector3 position)
	{
		float timeModifier = 0.0f;
		float lerp = 0.0f;
		Vector3 startingPos = mContent.anchoredPosition3D;

		while (true)
		{
			// lerp goes from 0 to 0.5, so dividing by 0.5 gives a 0..1 factor. The step grows by
			// fixedDeltaTime each frame while lerp is under 0.25, then shrinks to a floor of 0.05.
			// Steps are taken once per rendered frame but sized by fixedDeltaTime, so the duration
			// depends on frame count.
			mContent.anchoredPosition3D = Vector3.Lerp(startingPos, position, lerp / 0.5f);
			lerp += Time.fixedDeltaTime * timeModifier;
			if (lerp < 0.25f) 
			{
				timeModifier += Time.fixedDeltaTime;
			}
			else if (timeModifier > 0.05f) 
			{
				timeModifier -= Time.fixedDeltaTime;
			}
			else
			{
				timeModifier = 0.05f;
			}

			if (lerp > 0.5f)
			{
				mContent.anchoredPosition3D = position;
				yield break;
			}

			yield return null;
		}
	}


    private Vector3 GetWidgetWorldPoint(RectTransform target)
    {   
        // Moves from the pivot to the rect's centre. For pivot (0,1) on a 100x50 rect, this adds
        // (50,-25).
        var pivotOffset = new Vector3(
            (0.5f - target.pivot.x) * target.rect.size.x,
            (0.5f - target.pivot.y) * target.rect.size.y,
            0f);

        var localPosition = target.localPosition + pivotOffset;
        return target.parent.TransformPoint(localPosition);
    }

    private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }
}
