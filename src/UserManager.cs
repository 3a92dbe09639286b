using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using System.Globalization;

/// <summary>
/// Keeps a static instance of itself and static containers for all of our player and game world data,
/// which are loaded from and saved to the player prefs.
/// </summary>

public class UserManager : MonoBehaviour {

	public const string PLAYER_INFO_PREF = "player_info_";
	public const string WORLD_INFO_PREF = "game_world_info_";

    //Target this revision when using cloud data
    public static int CurrentCloudVersion = 5;

    private static bool gameHasStarted = false;

    // Static containers for Player and Game World data.
    public static t_Player PlayerInfo;
    public static t_World WorldInfo;

    // Singleton.
    private static UserManager instance;

    public static UserManager Instance {
        get { return instance; }
    }

	bool _debugGUI = false;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        if (!gameHasStarted)
        {
            gameHasStarted = true;
            LoadPlayerInfo();
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Save the Game with the new information.
    /// </summary>
    /// 
    public static void Save()
    {
        PlayerInfo.DataSaves++;
        SavePrefs();

        if(LevelManager.Instance) LevelManager.Instance.GetLevelsInfo();
    }

    public static void SaveGameInfo()
    {
        Save();

        Debug.Log("UserManager: Player Info Saved");
    }

    public static void LoadPlayerInfo()
    {
        LoadPrefs();

		if (PlayerInfo.DataSaves <= 0)
		{
			Debug.Log ("UserManager: No Player Found....");

			CreateNewPlayerProfile ();

		}
        // The language chosen in Settings is applied again at start.
        I2.Loc.LocalizationManager.CurrentLanguage = PlayerInfo.Language;
    }

    public static void CreateNewPlayerProfile()
    {
		PlayerInfo.DataFormatVersion = UserManager.CurrentCloudVersion;
		PlayerInfo.DataSaves = 0;
		PlayerInfo.CloudSaveIndex = 0;
        PlayerInfo.CloudSaveTime = "00/00/0000 00:00";
		PlayerInfo.ConnectedToGS = false;
		PlayerInfo.ConnectedToFB = false;
		PlayerInfo.LoggedIntoFB = false;
		PlayerInfo.GotFacebookBonus = false;
		PlayerInfo.FacebookID = 0;
		PlayerInfo.Gender = "Unknown";
		PlayerInfo.Birthday = "01/01/1970";
		
		PlayerInfo.EndGamePanelWasShown = false;
		PlayerInfo.SawMotionComix = false;
		PlayerInfo.CompletedLivesTimerTutorial = false;
		PlayerInfo.JimmySpawnChance = 0;
		PlayerInfo.CompletedStages = 0;

		PlayerInfo.CompletedTutorial = false;
		PlayerInfo.CompletedRequiredBrickTutorial = false;
		PlayerInfo.CompletedExplosiveBrickTutorial = false;
		PlayerInfo.CompletedCollectibleTutorial = false;
		PlayerInfo.CompletedKickoffTutorial = false;


		PlayerInfo.Characters.Jimmy = 3;
		PlayerInfo.Characters.Monica = 1;
		PlayerInfo.Characters.Smudge = 2;
		PlayerInfo.Characters.Maggy = 2;
		PlayerInfo.Characters.Franklin = 1;
		PlayerInfo.Characters.Angel = 1;
		PlayerInfo.Characters.Sunny = 1;
		PlayerInfo.Characters.NickNope = 2;
		PlayerInfo.Characters.Jeremiah = 2;
		PlayerInfo.Characters.Fluffy = 2;
		
		PlayerInfo.Assists.Smudge = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.Maggy = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.Franklin = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.Angel = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.NickNope = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.Jeremiah = t_AssistLevel.LEVEL_0;
		PlayerInfo.Assists.Fluffy = t_AssistLevel.LEVEL_0;

		PlayerInfo.OverallStarsCollected = 0;
		PlayerInfo.Score = 0;
		PlayerInfo.PlayTime = 0;
		PlayerInfo.UnblockedStages = string.Empty;
		PlayerInfo.TeamSlots = 1;

        PlayerInfo.RemovedAds = false;

		PlayerInfo.IsSFXOn = true;
		PlayerInfo.IsMusicOn = true;
        PlayerInfo.Language = "English";

		PlayerInfo.Candy = 0;

		PlayerInfo.LastInviteFriendRewardConsumed = DateTime.MinValue;
		PlayerInfo.CandyRewardFromFriendInvite = 0;
		
        // World Info
		WorldInfo.Levels = new t_Level[100];
		for (int i = 0; i < WorldInfo.Levels.Length; i++)
		{
			WorldInfo.Levels[i].CollectibleID = 0;
			WorldInfo.Levels[i].GotCollectible = false;
			
			WorldInfo.Levels[i].GotStar01 = false;
			WorldInfo.Levels[i].GotStar02 = false;
			WorldInfo.Levels[i].GotStar03 = false;
			
			WorldInfo.Levels[i].ID = 0;
			
			WorldInfo.Levels[i].Score = 0;
			WorldInfo.Levels[i].Status = (int)t_LevelStatus.LOCKED;
			WorldInfo.Levels[i].NumberOfTimesPlayed = 0;
			
			WorldInfo.Levels[i].TotalStarsCollected = 0;
			WorldInfo.Levels[i].Time = 0;
		}
		
		
		Debug.Log("UserManager: Created New Player and Game World.");
		SaveGameInfo();
    }

    /*
        Loads Player and World Prefs and store it to the Player Info and World Info.
    */

    private static void LoadPrefs()
    {
		Debug.Log("UserManager: Loading Player and Game World.");

		t_Player temp_player = new t_Player ();
		
		temp_player.DataFormatVersion = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "DataFormatVersion", 0);
		temp_player.DataSaves = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "DataSaves", 0);
		temp_player.CloudSaveIndex = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CloudSaveIndex", 0);
		temp_player.CloudSaveTime = PlayerPrefs.GetString (PLAYER_INFO_PREF + "CloudSaveTime", "00/00/0000 00:00");
		temp_player.ConnectedToGS = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "ConnectedToGS", 0) == 1 ? true : false;
		temp_player.ConnectedToFB = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "ConnectedToFB", 0) == 1 ? true : false;
		temp_player.LoggedIntoFB = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "LoggedIntoFB", 0) == 1 ? true : false;
		temp_player.GotFacebookBonus = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "GotFacebookBonus", 0) == 1 ? true : false;
		temp_player.FacebookID = long.Parse (PlayerPrefs.GetString (PLAYER_INFO_PREF + "FacebookID", "0")); //Cast from string -> long
		temp_player.Gender = PlayerPrefs.GetString(PLAYER_INFO_PREF + "Gender", "Unknown");
		temp_player.Birthday =PlayerPrefs.GetString(PLAYER_INFO_PREF + "Birthday", "01/01/1970");
		

		
		temp_player.CompletedRequiredBrickTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedRequiredBrickTutorial", 0) == 1 ? true : false;
		temp_player.CompletedExplosiveBrickTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedExplosiveBrickTutorial", 0) == 1 ? true : false;
		temp_player.CompletedKickoffTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedKickoffTutorial", 0) == 1 ? true : false;
		temp_player.CompletedCollectibleTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedCollectibleTutorial", 0) == 1 ? true : false;
		temp_player.CompletedStages = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedStages", 0);
		temp_player.JimmySpawnChance = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "JimmySpawnChance", 0);
		temp_player.SawMotionComix = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "SawMotionComix", 0) == 1 ? true : false;
		temp_player.CompletedLivesTimerTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedLivesTimerTutorial", 0) == 1 ? true : false;

		temp_player.CompletedTutorial = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "CompletedTutorial", 0) == 1 ? true : false;
	
		// Characters
		temp_player.Characters.Jimmy = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Jimmy", PlayerInfo.Characters.Jimmy);
		temp_player.Characters.Monica = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Monica", PlayerInfo.Characters.Monica);
		temp_player.Characters.Smudge = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Smudge", PlayerInfo.Characters.Smudge);
		temp_player.Characters.Maggy = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Maggy", PlayerInfo.Characters.Maggy);
		temp_player.Characters.Franklin = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Franklin", PlayerInfo.Characters.Franklin);
		temp_player.Characters.Angel = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Angel", PlayerInfo.Characters.Angel);
		temp_player.Characters.Sunny = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Sunny", PlayerInfo.Characters.Sunny);
		temp_player.Characters.NickNope = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.NickNope", PlayerInfo.Characters.NickNope);
		temp_player.Characters.Jeremiah = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Jeremiah", PlayerInfo.Characters.Jeremiah);
		temp_player.Characters.Fluffy = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Characters.Fluffy", PlayerInfo.Characters.Fluffy);
		
		// Assists
		temp_player.Assists.Smudge = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Smudge", (int)PlayerInfo.Assists.Smudge);
		temp_player.Assists.Maggy = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Maggy", (int)PlayerInfo.Assists.Maggy);
		temp_player.Assists.Franklin = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Franklin", (int)PlayerInfo.Assists.Franklin);
		temp_player.Assists.Angel = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Angel", (int)PlayerInfo.Assists.Angel);
		temp_player.Assists.NickNope = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.NickNope", (int)PlayerInfo.Assists.NickNope);
		temp_player.Assists.Jeremiah = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Jeremiah", (int)PlayerInfo.Assists.Jeremiah);
		temp_player.Assists.Fluffy = (t_AssistLevel)PlayerPrefs.GetInt (PLAYER_INFO_PREF + "Assists.Fluffy", (int)PlayerInfo.Assists.Fluffy);

		temp_player.OverallStarsCollected = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "OverallStarsCollected", PlayerInfo.OverallStarsCollected);
		temp_player.Candy = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "Candy", PlayerInfo.Candy);

		temp_player.UnblockedStages = PlayerPrefs.GetString(PLAYER_INFO_PREF + "UnblockedStages", PlayerInfo.UnblockedStages);


		temp_player.Score = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "Score", PlayerInfo.Score);
		
        Unibiller.CreditBalance("Candy", temp_player.Candy);

		temp_player.PlayTime = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "PlayTime", PlayerInfo.PlayTime);
		temp_player.TeamSlots = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "TeamSlots", PlayerInfo.TeamSlots);
		
		temp_player.EndGamePanelWasShown = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "EndGamePanelWasShown", 0) == 1 ? true : false;
		
		temp_player.RemovedAds = PlayerPrefs.GetInt (PLAYER_INFO_PREF + "RemovedAds", 0) == 1 ? true : false;

		temp_player.IsSFXOn = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "IsSFXOn", 0) == 1 ? true : false;
		temp_player.IsMusicOn = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "IsMusicOn", 0) == 1 ? true : false;
		temp_player.Language = PlayerPrefs.GetString(PLAYER_INFO_PREF + "Language");
		// Saved in the device's culture: text saved under another one is tried in the invariant culture,
		// and text that neither reads leaves the date unset, as when none was saved.
		string lastInviteReward = PlayerPrefs.GetString(PLAYER_INFO_PREF + "LastInviteFriendRewardConsumed", DateTime.MinValue.ToString());
		if (!DateTime.TryParse(lastInviteReward, out temp_player.LastInviteFriendRewardConsumed))
			DateTime.TryParse(lastInviteReward, CultureInfo.InvariantCulture, DateTimeStyles.None, out temp_player.LastInviteFriendRewardConsumed);
        temp_player.CandyRewardFromFriendInvite = PlayerPrefs.GetInt(PLAYER_INFO_PREF + "CandyRewardFromFriendInvite");

        PlayerInfo = temp_player;


		/* WORLD Info */

		t_World temp_world = new t_World ();
		temp_world.Levels = new t_Level[100];

		// Load up all our levels
		int currentWorldIndex = 0;
		for (int i = 0; i < temp_world.Levels.Length; i++)
		{
			int currentLevelID = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_ID", 0);

			//  Check if we have a level first, this way we can know how many levels that we have (Saves us from increasing level array size in the future).
			if (currentLevelID != 0)
			{
				temp_world.Levels[currentWorldIndex].CollectibleID = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_CollectibleID", 0);
				temp_world.Levels[currentWorldIndex].GotCollectible = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_GotCollectible", 0) == 1 ? true : false;
				
				temp_world.Levels[currentWorldIndex].GotStar01 = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_GotStar01", 0) == 1 ? true : false;
				temp_world.Levels[currentWorldIndex].GotStar02 = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_GotStar02", 0) == 1 ? true : false;
				temp_world.Levels[currentWorldIndex].GotStar03 = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_GotStar03", 0) == 1 ? true : false;
				
				temp_world.Levels[currentWorldIndex].ID = currentLevelID;
				
				temp_world.Levels[currentWorldIndex].Score = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_Score", 0);

				temp_world.Levels[currentWorldIndex].NumberOfTimesPlayed = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_NumberOfTimesPlayed", 0);
				temp_world.Levels[currentWorldIndex].Status = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_Status", 0);

				temp_world.Levels[currentWorldIndex].TotalStarsCollected = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_TotalStarsCollected", 0);
				temp_world.Levels[currentWorldIndex].Time = PlayerPrefs.GetInt(WORLD_INFO_PREF + i + "_Time", 0);


				currentWorldIndex++;


			}

		}

		if (WorldInfo.Levels == null)
		{
			WorldInfo.Levels = new t_Level[100];
		}

		// Copy everything to our Game World
		for (int i = 0; i < currentWorldIndex; i++)
		{
			bool exists = false;
			int deadIndex = -1;
			for (int j = 0; j < WorldInfo.Levels.Length; j++)
			{
				if (WorldInfo.Levels[j].ID == temp_world.Levels[i].ID)
				{
					exists = true;

					WorldInfo.Levels[j].CollectibleID = temp_world.Levels[i].CollectibleID;
					WorldInfo.Levels[j].GotCollectible = temp_world.Levels[i].GotCollectible;
					
					WorldInfo.Levels[j].GotStar01 = temp_world.Levels[i].GotStar01;
					WorldInfo.Levels[j].GotStar02 = temp_world.Levels[i].GotStar02;
					WorldInfo.Levels[j].GotStar03 = temp_world.Levels[i].GotStar03;
					
					WorldInfo.Levels[j].ID = temp_world.Levels[i].ID;
					
					WorldInfo.Levels[j].Score = temp_world.Levels[i].Score;

					WorldInfo.Levels[j].Status = temp_world.Levels[i].Status;
					WorldInfo.Levels[j].NumberOfTimesPlayed = temp_world.Levels[i].NumberOfTimesPlayed;

					WorldInfo.Levels[j].TotalStarsCollected = temp_world.Levels[i].TotalStarsCollected;
					WorldInfo.Levels[j].Time = temp_world.Levels[i].Time;


				}
				else
				if (WorldInfo.Levels[j].ID == 0){
					deadIndex = j;
				}
			}

			if (!exists) //Insert a new element...
			{
				if (deadIndex != -1)
				{
					WorldInfo.Levels[deadIndex].CollectibleID = temp_world.Levels[i].CollectibleID;
					WorldInfo.Levels[deadIndex].GotCollectible = temp_world.Levels[i].GotCollectible;
					
					WorldInfo.Levels[deadIndex].GotStar01 = temp_world.Levels[i].GotStar01;
					WorldInfo.Levels[deadIndex].GotStar02 = temp_world.Levels[i].GotStar02;
					WorldInfo.Levels[deadIndex].GotStar03 = temp_world.Levels[i].GotStar03;
					
					WorldInfo.Levels[deadIndex].ID = temp_world.Levels[i].ID;
					
					WorldInfo.Levels[deadIndex].Score = temp_world.Levels[i].Score;
					
					WorldInfo.Levels[deadIndex].Status = temp_world.Levels[i].Status;
					WorldInfo.Levels[deadIndex].NumberOfTimesPlayed = temp_world.Levels[i].NumberOfTimesPlayed;
					
					WorldInfo.Levels[deadIndex].TotalStarsCollected = temp_world.Levels[i].TotalStarsCollected;
					WorldInfo.Levels[deadIndex].Time = temp_world.Levels[i].Time;
				
				}
				else
				{
					Debug.Log("ERROR FUCKKKK! NO SPACE FOR NEW LEVEL!");
				}
			}

		}

		Debug.Log("UserManager: Loaded Player and Game World.");

    }

    /*
        Save Player Info and World Info to Player prefs... This will override all values that you already have.
    */

    private static void SavePrefs()
    {
		/* PLAYER Info */

		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "DataFormatVersion", PlayerInfo.DataFormatVersion);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "DataSaves", PlayerInfo.DataSaves);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CloudSaveIndex", PlayerInfo.CloudSaveIndex);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "CloudSaveTime", PlayerInfo.CloudSaveTime);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "ConnectedToGS", PlayerInfo.ConnectedToGS ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "ConnectedToFB", PlayerInfo.ConnectedToFB ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "LoggedIntoFB", PlayerInfo.LoggedIntoFB ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "GotFacebookBonus", PlayerInfo.GotFacebookBonus ? 1 : 0);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "FacebookID", Convert.ToString (PlayerInfo.FacebookID)); //Cast from long -> string
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "Gender", PlayerInfo.Gender);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "Birthday", PlayerInfo.Birthday);

			
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedKickoffTutorial", PlayerInfo.CompletedKickoffTutorial ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedRequiredBrickTutorial", PlayerInfo.CompletedRequiredBrickTutorial ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedExplosiveBrickTutorial", PlayerInfo.CompletedExplosiveBrickTutorial ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedCollectibleTutorial", PlayerInfo.CompletedCollectibleTutorial ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedStages", PlayerInfo.CompletedStages);
			PlayerPrefs.SetInt (PLAYER_INFO_PREF + "JimmySpawnChance", PlayerInfo.JimmySpawnChance);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "SawMotionComix", PlayerInfo.SawMotionComix ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedLivesTimerTutorial", PlayerInfo.CompletedLivesTimerTutorial ? 1 : 0);

		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "CompletedTutorial", PlayerInfo.CompletedTutorial ? 1 : 0);

		// Characters
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Jimmy", PlayerInfo.Characters.Jimmy);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Monica", PlayerInfo.Characters.Monica);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Smudge", PlayerInfo.Characters.Smudge);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Maggy", PlayerInfo.Characters.Maggy);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Franklin", PlayerInfo.Characters.Franklin);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Angel", PlayerInfo.Characters.Angel);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Sunny", PlayerInfo.Characters.Sunny);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.NickNope", PlayerInfo.Characters.NickNope);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Jeremiah", PlayerInfo.Characters.Jeremiah);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Characters.Fluffy", PlayerInfo.Characters.Fluffy);
		
		// Assists
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Smudge",  (int)PlayerInfo.Assists.Smudge);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Maggy",  (int)PlayerInfo.Assists.Maggy);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Franklin",  (int)PlayerInfo.Assists.Franklin);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Angel",  (int)PlayerInfo.Assists.Angel);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.NickNope", (int)PlayerInfo.Assists.NickNope);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Jeremiah",  (int)PlayerInfo.Assists.Jeremiah);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Assists.Fluffy",  (int)PlayerInfo.Assists.Fluffy);
		

		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Candy", PlayerInfo.Candy);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "Score", PlayerInfo.Score);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "UnblockedStages", PlayerInfo.UnblockedStages);
		
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "PlayTime", PlayerInfo.PlayTime);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "TeamSlots", PlayerInfo.TeamSlots);
		
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "EndGamePanelWasShown", PlayerInfo.EndGamePanelWasShown ? 1 : 0);
		
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "RemovedAds", PlayerInfo.RemovedAds ? 1 : 0);

		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "IsSFXOn", PlayerInfo.IsSFXOn ? 1 : 0);
		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "IsMusicOn", PlayerInfo.IsMusicOn ? 1 : 0);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "Language", PlayerInfo.Language);
		PlayerPrefs.SetString (PLAYER_INFO_PREF + "LastInviteFriendRewardConsumed", PlayerInfo.LastInviteFriendRewardConsumed.ToString());
        PlayerPrefs.SetInt(PLAYER_INFO_PREF + "CandyRewardFromFriendInvite", PlayerInfo.CandyRewardFromFriendInvite);

		/* WORLD Info */
		
		int collectedStars = 0;
		for (int i = 0; i < WorldInfo.Levels.Length; i++)
		{
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_CollectibleID", WorldInfo.Levels[i].CollectibleID);
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_GotCollectible", WorldInfo.Levels[i].GotCollectible ? 1 : 0);
			
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_GotStar01", WorldInfo.Levels[i].GotStar01 ? 1 : 0);
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_GotStar02", WorldInfo.Levels[i].GotStar02 ? 1 : 0);
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_GotStar03", WorldInfo.Levels[i].GotStar03 ? 1 : 0);
			
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_ID", WorldInfo.Levels[i].ID);
			
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_Score", WorldInfo.Levels[i].Score);
            PlayerPrefs.SetInt(WORLD_INFO_PREF + i + "_Status", WorldInfo.Levels[i].Status);
            PlayerPrefs.SetInt(WORLD_INFO_PREF + i + "_NumberOfTimesPlayed", WorldInfo.Levels[i].NumberOfTimesPlayed);

			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_TotalStarsCollected", WorldInfo.Levels[i].TotalStarsCollected);
			collectedStars += WorldInfo.Levels[i].TotalStarsCollected;
			PlayerPrefs.SetInt (WORLD_INFO_PREF + i + "_Time", WorldInfo.Levels[i].Time);
		}

		PlayerPrefs.SetInt (PLAYER_INFO_PREF + "OverallStarsCollected", PlayerInfo.OverallStarsCollected);

		PlayerPrefs.Save ();
    }

    public void AddBrokenStage(string inBrokenStage)
    {
        if (PlayerInfo.UnblockedStages == string.Empty)
        {
            PlayerInfo.UnblockedStages = inBrokenStage;
            return;
        }

        PlayerInfo.UnblockedStages += ":" + inBrokenStage;
    }

}
