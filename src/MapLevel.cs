/*
 * A map tile for one LevelObject. On Start it copies its sprites into the level and shows an open
 * or closed stage sprite according to the lock state. A click that does not end a map scroll makes
 * the level current and switches to the game scene.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Obsolete("Deprecated Class, previously used on level menu. Use MapLevelElementUI instead",true)]
public class MapLevel : MonoBehaviour
{
	private SpriteRenderer renderer;
	
	[SerializeField]
	private bool isLocked = true;

	[SerializeField]
	private LevelObject level;
	public LevelObject Level {
		get {
			return level;
		}
	}
	
	[SerializeField]
	private Sprite bgSprite;
	
	[SerializeField]
	private Sprite levelSprite;
	
	[SerializeField]
	private MeshTaylor[] mapPaths;
	
	[SerializeField]
	private Sprite stageOpen;
	
	[SerializeField]
	private Sprite stageClosed;
	
	void OnMouseUp ()
	{
		// A mouse-up that ends a scroll drag is ignored, so dragging the map does not open a
		// level.
		if (!ScrollableMap.isScrolling) {
			LoadLevel ();
		}
	}
	
	void Awake(){
		// This overwrites the inspector value with the child MeshTaylor components, so DrawPath
		// and DrawedPath act on the children.
		mapPaths = gameObject.GetComponentsInChildren<MeshTaylor>();
	}
	
	// Use this for initialization
	void Start ()
	{
		renderer = gameObject.GetComponent<SpriteRenderer> ();
		
		// set bg and sprites
		if (level) {
			if (bgSprite) {
				level.bgSprite = bgSprite;
			}
			
			if (levelSprite) {
				level.levelSprite = levelSprite;
			}
		}
		
		// A missing level counts as locked and gets the closed sprite; LoadLevel also returns
		// early for it.
		if ((level == null) || (level.IsLocked ())) {
			isLocked = true;
			renderer.sprite = stageClosed;
		} else {
			isLocked = false;
			renderer.sprite = stageOpen;
		}
	}

	private void LoadLevel ()
	{
		if (level == null) {
			return;
		}
		
		Debug.LogWarning ("Loading Level! " + level.id);
		// The level is set current before the game reset and team clear, then the "game" scene is
		// loaded.
		LevelManager.Instance.SetCurrentLevel(level.id);
		LevelManager.Instance.ResetGame ();
		LevelManager.Instance.Team.Clear();
		
		LoadingManager.Instance.SwitchToScene ("game", false);
	}
	
	public void DrawPath(){
		if (mapPaths!=null) {
			foreach (var path in mapPaths) {
				path.DrawPath();
			}
		}
	}
	
	public void DrawedPath(){
		if (mapPaths!=null) {
			foreach (var path in mapPaths) {
				path.DrawedPath();
			}
		}
	}
}
