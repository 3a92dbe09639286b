using System;
using GameSpace;
using Singletons;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics.Experimental;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public enum EaseType
{
	LINEAR,
	CIRCULAR,
	QUADRATIC,
	CUBIC
}
/// <summary>
/// Values match Unity's mouse button indices, so a cast to int can go straight to
/// Input.GetMouseButton.
/// </summary>
public enum MouseButton
{
	LEFT = 0,
	RIGHT = 1,
	MIDDLE = 2
}
public enum Fade
{
	In,
	Out
}
public enum ActionReference
{
	ADDITIVE_ACTION,
	ABSOLUTE_ACTION
}

public enum ActionType
{
	WAIT_ACTION,
	MOVE_ACTION,
	ROTATE_ACTION,
	SCALE_ACTION,
	SHAKE_ACTION,
	FADE_ACTION,
	VISIBILITY_ACTION,
	AUDIO_ACTION,
	ACTIVATE_ACTION,
	OBJECT_ACTION,
	CAMERA_ACTION
}

public enum StarAnimation
{
	NORMAL,
	BLINK_SLOW,
	BLINK_MEDIUM,
	BLINK_FAST
}

public delegate void OnSceneReady ();
public delegate void OnSceneEnter ();
public delegate void OnSceneExit();

public delegate void PreSceneEnter ();
public delegate void PreSceneExit();
public delegate void PostSceneEnter ();
public delegate void PostSceneExit();

public delegate void OnLoadEnter();
public delegate void OnLoadExit();

public enum ExplosiveType
{
	OnDestroy,
	OnHit
}

public enum ButtonSFX
{
	DEFAULT_BUTTON_PRESS,
	PAUSE,
	BUY_UPGRADE,
	BUY_CANDY,
	GENERIC_REMOVE_FROM_TEAM,
	GENERIC_ADD_TO_TEAM,
	ROAD_BLOCKER,
	MENU_WIGGLE_IN,
	MENU_WIGGLE_OUT,
	QUEST_CLAIM
}

public enum InteractionType
{
	MOUSE_DOWN,
	MOUSE_UP,
	MOUSE_UP_AS_BUTTON,
	MOUSE_EXIT,
	DOUBLE_CLICK
}

/// <summary>
/// Basic sub-states for SceneLoader
/// </summary>
public enum SceneLoadState
{
	NONE,
	PRE_ENTERING_SCENE,			// preparing to enter scene
	ENTERING_SCENE,				// transitioning to scene
	POST_ENTERING_SCENE,		// below may not be called if no transition happens
	RUNNING_SCENE,				// running scene
	PRE_EXITING_SCENE,			// preparing to exit scene
	EXITING_SCENE,				// transitioning out of scene
	POST_EXITING_SCENE,
	SWITCHING_TO_LOAD,			// preparing to load scene
	ENTERING_LOAD,				// transitioning to load
	RUNNING_LOAD,				// running load
	WAITING_FOR_LOAD_TIME,		// waiting for minimum load time
	EXITING_LOAD				// exiting load
}

/// <summary>
/// Starts at 1, so default(DIFFICULTY) is 0 and matches no member; watch for it in unset data.
/// </summary>
public enum DIFFICULTY
{
	VERY_EASY = 1,
	EASY = 2,
	MEDIUM = 3,
	HARD = 4,
	VERY_HARD = 5
}

public enum t_AssistType
{
	// !! make sure new additions go to end of list, cause the editor
	// uses the values of this enum to figure out who is opened
	// and updates the appropriate settings to that type !!
	None,
	Smudge,		// gesture help
	Maggy,		// aim correction
	Jeremiah,	// blind by mistake help
	Fluffy,		// freeze update rate while aiming
	NickNope,	// skip animations
	Franklin,	// fast forward animations	
	Angel		// freeze
	// add new IDs here
}
public enum t_AssistLevel
{
	LEVEL_0,	// off
	LEVEL_1,	// low
	LEVEL_2,	// medium
	LEVEL_3,	// high
	LEVEL_4,	// off_1
	LEVEL_5,	// medium (3rd added level)
	/// <summary>
	/// LEVEL_MIN and LEVEL_MAX share values 0 and 3 with LEVEL_0 and LEVEL_3, so Enum.GetValues
	/// lists those values twice and ToString may return either name.
	/// </summary>
	LEVEL_MIN = LEVEL_0,
	/// <summary>
	/// LEVEL_4 and LEVEL_5 sit above LEVEL_MAX, so a loop from MIN to MAX never reaches them.
	/// </summary>
	LEVEL_MAX = LEVEL_3		// not including the inactive strength level
}

/// <summary>
/// Values follow declaration order from 0 to 5, so inserting a member renumbers every later one.
/// </summary>
public enum AdLocation
{
	LevelStart,
	LevelComplete,
	Pause,
	Map,
	GameOver,
	MapOutOfLives
}

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Declared in GoogleMobileAds.Api so code using that namespace finds Gender there.
	/// </summary>
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}

public enum LoadableObjectType
{
	NONE,
	SPRITE_RENDERER,
	TEXT_MESH,
	IMAGE
}

public enum LoadMode
{
	SHIFT_FROM,
	FADE_FROM,
	SCALE_FROM,
	BACKGROUND
}

public enum ControlMode
{
	VIRTUAL_BUTTONS,
	TOUCH,
	TILT
}

namespace UnityEngine.Analytics.Experimental
{
	/// <summary>
	/// StoreType and AcquisitionType share member names but are separate types, so neither converts
	/// to the other implicitly.
	/// </summary>
	public enum StoreType
	{
		Soft,
		Premium
	}
	public enum AcquisitionType
	{
		Soft,
		Premium
	}
	public enum AcquisitionSource
	{
		None,
		Store,
		Earned,
		Promotion,
		Gift,
		RewardedAd,
		TimedReward,
		SocialReward
	}
	public enum ShareType
	{
		None,
		TextOnly,
		Image,
		Video,
		Invite,
		Achievement
	}
	public enum SocialNetwork
	{
		None,
		Facebook,
		Twitter,
		Instagram,
		GooglePlus,
		Pinterest,
		WeChat,
		Weibo,
		QQ,
		Zhihu,
		VK,
		OK_ru
	}
	public enum AuthorizationNetwork
	{
		None,
		Internal,
		Facebook,
		Twitter,
		Google,
		GameCenter
	}
}
