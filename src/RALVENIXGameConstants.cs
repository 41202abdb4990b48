/*
 * Holds the game's shared settings and progress in one class. Plain static fields keep
 * session-only flags and counters that start over when the app restarts. Static properties wrap
 * PlayerPrefs keys: each read falls back to a built-in default, and each write is saved to disk
 * straight away. Other scripts read and assign these members directly with no instance, so the
 * class acts as a global store that many screens share. Start is the only instance method; it
 * reloads the tilt value and turns the saved vehicle-type text back into the enum. Daily rewards
 * come from a stored string array when one exists, otherwise from the built-in lists.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour only so that Start runs when the component sits on an active object
/// in a scene. Every other member is static and works without an instance.
/// </summary>
public class RALVENIXGameConstants : MonoBehaviour
{
	/// <summary>
	/// Start matches saved text against these names through ToString. Renaming a member therefore
	/// stops values already saved under the old name from matching. Start never assigns OTHER.
	/// </summary>
	public enum AllVehicleTypes
	{
		FIRE_TRUCK,
		AMBULANCE,
		POLICE_CAR,
		SWAT,
		OTHER
		
	}

    /// <summary>
    /// Static fields like this live only for the current run of the app. They start at their
    /// initial value on every launch and are never written to PlayerPrefs.
    /// </summary>
    public static bool isInterstitialLoaded;

    public static bool isInterstitialRequested;

    public static int currentStarCount;

    public static int hintCounter;

    /// <summary>
    /// The only const here, so its value is compiled into every caller. The static strings below
    /// can be reassigned while the game runs.
    /// </summary>
    public const string APPVersion = "1.1";

    public static bool Level_win_lose;

    public static bool GarageFromLevelSelect;

    public static bool GarageFromLevelEnd;

    public static bool SettingsOpen;

    public static bool CompleteTrainingFirst;

    public static bool carRequired;

    public static bool letsTakeMissions;

    public static AllVehicleTypes currentVehicleType;

	/// <summary>
	/// Stays at the NONE value until some other code assigns a state. No method in this class
	/// changes it.
	/// </summary>
	public static GameStates gameState = GameStates.GAME_STATE_NONE;

    public static GameModePF gameModePF = GameModePF.GAME_MODE_NONE;

    public static bool isStoreLoaded = false;

    public static bool isRewardFromStore = false;

    public static bool isRewardForDoubleCoins = false;

    /// <summary>
    /// Created once when the class is first used and shared by every caller. Because it is static,
    /// listeners added from one scene stay attached after that scene unloads unless they are
    /// removed.
    /// </summary>
    public static UnityEngine.Events.UnityEvent rewardDoubleCoinEvent = new UnityEngine.Events.UnityEvent();

    public static bool isSupersonicInit = false;

    public static string APPName = "EmergencyCars";

    /// <summary>
    /// These KEY_ values are prefixes rather than full keys, and none of the properties in this
    /// class read them. The trailing underscore leaves room for callers to append a suffix.
    /// </summary>
    public static string KEY_ISLEVELUNLOCKED = "islevelunlocked_";

    public static string KEY_LEVELSCORE = "levelscore_";

    public static string KEY_LEVELSTARS = "levelstars_";

    public static string KEY_LEVELCHECK = "levelcheck_";

    /// <summary>
    /// Unlike the prefixes above, this is a complete key with no trailing underscore.
    /// </summary>
    public static string KEY_COINBALANCE = "coinbalance";

    public static string PNSID = "107";

    public static bool isPNSURLOpened = false;

    public static string dynamicDataLink = "http://s01.pelbero.example/games/init?game_id=ops_911_android";

    public static string RateUsLink = "market://details?id=com.ralnovan.the911drivingschool";

    public static bool isExitGamePopupActive = false;

    // ADS

    public static string mopubBannerPhoneID = "YOUR_MOPUB_BANNER_PHONE_ID";

    /// <summary>
    /// Phone and tablet ad unit IDs are kept as separate fields. Nothing in this class chooses
    /// between the two sets.
    /// </summary>
    public static string mopubInterstitialPhoneID = "YOUR_MOPUB_INTERSTITIAL_PHONE_ID";

    public static string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_AD_PHONE_ID";



    public static string mopubBannerTabID = "YOUR_MOPUB_BANNER_TAB_ID";

    public static string mopubInterstitialTabID = "YOUR_MOPUB_INTERSTITIAL_TAB_ID";

    public static string mopubExitAdTabID = "YOUR_MOPUB_EXIT_AD_TAB_ID";


    public static string SUPERSONIC_APPLICATION_KEY = "YOUR_SUPERSONIC_APPLICATION_KEY";

    /// <summary>
    /// Holds the same text as the game_id query value in dynamicDataLink. Changing one does not
    /// update the other.
    /// </summary>
    public static string game_Id = "ops_911_android";


    // IAPS
    public static string IAP_REMOVE_ADS = "com.ralnovan.911ds.noads";
    /// <summary>
    /// Product identifier strings for the store. They are static rather than const, so code can
    /// replace them at runtime, but the replacement is not saved.
    /// </summary>
    public static string IAP_PACK_1 = "com.ralnovan.911ds.coinpack1";
    public static string IAP_PACK_2 = "com.ralnovan.911ds.coinpack2";
    public static string IAP_PACK_3 = "com.ralnovan.911ds.coinpack3";
	public static string IAP_Combo_MegaPack = "com.ralnovan.911ds.combo";

	public static string IAP_Ambulance = "com.ralnovan.911ds.ambulance";
	public static string IAP_Police_Car = "com.ralnovan.911ds.dodge_charger_police";
	public static string IAP_Swat_Car = "com.ralnovan.911ds.gaztiger";

	// Free Drive Vehicles
	public static string IAP_Nissan_370z = "com.ralnovan.pf3d.nissan_370z";
	public static string IAP_Ford_Mustang_1969 = "com.ralnovan.pf3d.ford_mustang_1969";
	public static string IAP_Range_Rover = "com.ralnovan.pf3d.range_rover";
	public static string IAP_Zonvord_Wraith = "com.ralnovan.pf3d.zonvord_wraith";
	public static string IAP_Jeep_Wrangler_Rubicon = "com.ralnovan.pf3d.jeep_wrangler_rubicon";
	public static string IAP_Aston_Martin_DB5 = "com.ralnovan.pf3d.aston_martin_db5";
	public static string IAP_Chevrolet_Pick_Up = "com.ralnovan.pf3d.chevrolet_pick_up";
	public static string IAP_Nissan_GTR = "com.ralnovan.pf3d.nissan_gtr";
	public static string IAP_Audi_R8 = "com.ralnovan.pf3d.audi_r8";
	public static string IAP_Ferrari_458 = "com.ralnovan.pf3d.ferrari_458";
	public static string IAP_Hummer_H3 = "com.ralnovan.pf3d.hummer_h3";
	public static string IAP_Toyota_GT86 = "com.ralnovan.pf3d.toyota_gt86";
	public static string IAP_Dodge_Charger_Police = "com.ralnovan.pf3d.dodge_charger_police";
	public static string IAP_Lamborghini_Gallardo = "com.ralnovan.pf3d.lamborghini_gallardo";
	public static string IAP_Mercedes_AMG_SLS = "com.ralnovan.pf3d.mercedes_amg_sls";

	// ACH
	public static string ACH_Fire_Fighter="YOUR_ACH_FIRE_FIGHTER_ID";
	public static string ACH_Call_Me_Paramedic="YOUR_ACH_CALL_ME_PARAMEDIC_ID";
	public static string ACH_Freeze="YOUR_ACH_FREEZE_ID";
	public static string ACH_Swat_It_Out="YOUR_ACH_SWAT_IT_OUT_ID";
	public static string ACH_Its_Upgraded="YOUR_ACH_ITS_UPGRADED_ID";
	public static string ACH_Mission_Impossible="YOUR_ACH_MISSION_IMPOSSIBLE_ID";
	public static string ACH_Not_Giving_Up_Yet="YOUR_ACH_NOT_GIVING_UP_YET_ID";
	public static string ACH_Operation_Specialist="YOUR_ACH_OPERATION_SPECIALIST_ID";

	public static bool HasBeenAskedToLogin = false;
	public static bool isPlayingFreeDrive = false;

    public static bool gameOverByPedestrian = false;

    public static bool isLevelDynamicDataLoaded = false;

    public static bool isLevelRewarded = false;

    public static bool isChallengeRewarded = false;

    /// <summary>
    /// Session coin counters. They only return to zero when some code assigns zero or the app
    /// restarts.
    /// </summary>
    public static int rewardedCoinsEarned = 0;

	public static int bonusCoinsEarned = 0;

	/// <summary>
	/// Static and never saved, so this is true at the start of every launch, not just the first
	/// install. It means first in this run of the app.
	/// </summary>
	public static bool startedFirstTime = true;

	/// <summary>
	/// Start overwrites this initial 3 with the saved per-car value whenever the component runs.
	/// </summary>
	public static int tiltSensitivity = 3;

    public static int takeToCarDirectly = -1;

    public static bool levelOverByTimeOver = false;

	public static bool dailyRewardsButtonClicked = false;

    public static bool isDailyRewardScreenOpen = false;

    public static string lastUnlockedLevelGA = string.Empty;

    public static int DefaultCoinBalance = 0;

	[HideInInspector]
	public static float[] sensitivity = { 0.7f, 0.8f, 0.9f, 1f, 1.15f, 1.3f, 1.45f, 1.6f, 1.7f, 1.8f, 1.9f, 2.0f };

	[HideInInspector]
	public static string[] dailyRewards = {	"coins:500", "coins:750", "coins:1200", "coins:1800", 
											"coins:2500", "coins:3000", "coins:4000", "coins:6000" };

	[HideInInspector]
	public static string[] dailyRewards_alternate = {	"coins:500", "coins:750", "coins:1200", "coins:1800", 
														"coins:2500", "coins:3000", "coins:4000", "coins:6000" };



	/// <summary>
	/// Defaults to true, so a fresh install reads controls as flipped until something stores false.
	/// The bool goes through PlayerPrefsX, then PlayerPrefs.Save writes it out.
	/// </summary>
	public static bool ControlsFlipped
	{
		get{
			
			return PlayerPrefsX.GetBool("ControlsFlipped", true);
			
		}
		set{
			PlayerPrefsX.SetBool("ControlsFlipped", value);
			PlayerPrefs.Save();
		}
	}

    #region PlayerPrefs

    /// <summary>
    /// Every property in this region follows one pattern. The getter returns the stored value or
    /// the default given in the call, and the default is never written back. The setter stores the
    /// value and calls PlayerPrefs.Save, so each assignment is its own disk write. Setting many
    /// properties in a row writes many times.
    /// </summary>
    public static float dynamicVersionCityDriving
    {
        get
        {
            return PlayerPrefs.GetFloat("dynamicVersionCityDriving", 0f);
        }
        set
        {
            PlayerPrefs.SetFloat("dynamicVersionCityDriving", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A separate version number per game mode, so each mode's data can be tracked on its own. All
    /// three read 0 until first set.
    /// </summary>
    public static float dynamicVersionChallenge
    {
        get
        {
            return PlayerPrefs.GetFloat("dynamicVersionChallenge", 0f);
        }
        set
        {
            PlayerPrefs.SetFloat("dynamicVersionChallenge", value);
            PlayerPrefs.Save();
        }
    }

    public static float dynamicVersionSpecialOps
    {
        get
        {
            return PlayerPrefs.GetFloat("dynamicVersionSpecialOps", 0f);
        }
        set
        {
            PlayerPrefs.SetFloat("dynamicVersionSpecialOps", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Earned and used totals are stored separately. This class never derives a balance from them,
    /// so callers must update both sides themselves.
    /// </summary>
    public static int TotalCreditsEarned
	{
		get{
			return PlayerPrefs.GetInt("TotalCreditsEarned", 0);

		}
		set{
			PlayerPrefs.SetInt("TotalCreditsEarned", value);
			PlayerPrefs.Save();
		}
	}

	public static int TotalCreditsUsed
	{
		get{
			return PlayerPrefs.GetInt("TotalCreditsUsed", 0);

		}
		set{
			PlayerPrefs.SetInt("TotalCreditsUsed", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The default URL is used only while no value is stored. Once a setter saves a URL, it
	/// survives restarts, and the default is never read again unless the key is deleted.
	/// </summary>
	public static string CityDrivingDynamicLevelDataURL
	{
		get{
			return PlayerPrefs.GetString("CityDrivingDynamicLevelDataURL", "http://www.ralnovan.example/dynamic_values/911DS/Training_Level_Data_911DS_v_1_0.json");

		}
		set{
			PlayerPrefs.SetString("CityDrivingDynamicLevelDataURL", value);
			PlayerPrefs.Save();
		}
	}

	public static string ChallengeDynamicLevelDataURL
	{
		get{
			return PlayerPrefs.GetString("ChallengeDynamicLevelDataURL", "http://www.ralnovan.example/dynamic_values/911ds/Missions_Level_Data_911DS_v_1_0.json");

		}
		set{
			PlayerPrefs.SetString("ChallengeDynamicLevelDataURL", value);
			PlayerPrefs.Save();
		}
	}

	public static string SpecialOpsDynamicLevelDataURL
	{
		get{
			return PlayerPrefs.GetString("SpecialOpsDynamicLevelDataURL", "http://www.ralnovan.example/dynamic_values/911ds/Special_Ops_Level_Data_911DS_v_1_0.json");

		}
		set{
			PlayerPrefs.SetString("SpecialOpsDynamicLevelDataURL", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Stored as an int rather than a bool, with 0 as the default. Callers compare numbers, not
	/// true or false.
	/// </summary>
	public static int IsInGameBannerOn
	{
		get{
			return PlayerPrefs.GetInt("IsInGameBannerOn", 0);

		}
		set{
			PlayerPrefs.SetInt("IsInGameBannerOn", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Default 60, stored so it can be changed at runtime and kept across launches.
	/// </summary>
	public static int InterstitialTimer
	{
		get{
			return PlayerPrefs.GetInt("InterstitialTimer", 60);

		}
		set{
			PlayerPrefs.SetInt("InterstitialTimer", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// The three coin pack amounts default to 10000, 50000 and 100000. They are stored values, so a
	/// saved override replaces the default for good.
	/// </summary>
	public static int CoinPack_1
	{
		get{
			return PlayerPrefs.GetInt("CoinPack_1", 10000);
			
		}
		set{
			PlayerPrefs.SetInt("CoinPack_1", value);
			PlayerPrefs.Save();
		}
	}

	public static int CoinPack_2
	{
		get{
			return PlayerPrefs.GetInt("CoinPack_2", 50000);
			
		}
		set{
			PlayerPrefs.SetInt("CoinPack_2", value);
			PlayerPrefs.Save();
		}
	}

	public static int CoinPack_3
	{
		get{
			return PlayerPrefs.GetInt("CoinPack_3", 100000);
			
		}
		set{
			PlayerPrefs.SetInt("CoinPack_3", value);
			PlayerPrefs.Save();
		}
	}



	public static int AdditionalGiveAwayCoins
	{
		get{
			return PlayerPrefs.GetInt("AdditionalGiveAwayCoins", 0);
			
		}
		set{
			PlayerPrefs.SetInt("AdditionalGiveAwayCoins", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Rewards for one, two and three stars default to 100, 200 and 300, one property per star
	/// count.
	/// </summary>
	public static int Star_1_CoinsReward
	{
		get{
			return PlayerPrefs.GetInt("Star_1_CoinsReward", 100);
			
		}
		set{
			PlayerPrefs.SetInt("Star_1_CoinsReward", value);
			PlayerPrefs.Save();
		}
	}

	public static int Star_2_CoinsReward
	{
		get{
			return PlayerPrefs.GetInt("Star_2_CoinsReward", 200);
			
		}
		set{
			PlayerPrefs.SetInt("Star_2_CoinsReward", value);
			PlayerPrefs.Save();
		}
	}

	public static int Star_3_CoinsReward
	{
		get{
			return PlayerPrefs.GetInt("Star_3_CoinsReward", 300);
			
		}
		set{
			PlayerPrefs.SetInt("Star_3_CoinsReward", value);
			PlayerPrefs.Save();
		}
	}



	/// <summary>
	/// Reward and penalty values come in pairs. Rewards default to 100, except the seat-belt reward
	/// at 250, and every penalty defaults to 10.
	/// </summary>
	public static int TrafficSignalsCoinsReward
	{
		get{
			return PlayerPrefs.GetInt("TrafficSignalsCoinsReward", 100);
			
		}
		set{
			PlayerPrefs.SetInt("TrafficSignalsCoinsReward", value);
			PlayerPrefs.Save();
		}
	}

	public static int TrafficSignalsCoinsPenalty
	{
		get{
			return PlayerPrefs.GetInt("TrafficSignalsCoinsPenalty", 10);
			
		}
		set{
			PlayerPrefs.SetInt("TrafficSignalsCoinsPenalty", value);
			PlayerPrefs.Save();
		}
	}

	public static int RoadSignsCoinsReward
	{
		get{
			return PlayerPrefs.GetInt("RoadSignsCoinsReward", 100);
			
		}
		set{
			PlayerPrefs.SetInt("RoadSignsCoinsReward", value);
			PlayerPrefs.Save();
		}
	}

	public static int RoadSignsCoinsPenalty
	{
		get{
			return PlayerPrefs.GetInt("RoadSignsCoinsPenalty", 10);
			
		}
		set{
			PlayerPrefs.SetInt("RoadSignsCoinsPenalty", value);
			PlayerPrefs.Save();
		}
	}



	public static int BlinkersCoinsReward
	{
		get{
			return PlayerPrefs.GetInt("BlinkersCoinsReward", 100);
			
		}
		set{
			PlayerPrefs.SetInt("BlinkersCoinsReward", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int BlinkersCoinsPenalty
	{
		get{
			return PlayerPrefs.GetInt("BlinkersCoinsPenalty", 10);
			
		}
		set{
			PlayerPrefs.SetInt("BlinkersCoinsPenalty", value);
			PlayerPrefs.Save();
		}
	}

	public static int PutSeatBeltCoinsReward
	{
		get{
			return PlayerPrefs.GetInt("PutSeatBeltCoinsReward", 250);
			
		}
		set{
			PlayerPrefs.SetInt("PutSeatBeltCoinsReward", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int PutSeatBeltCoinsPenalty
	{
		get{
			return PlayerPrefs.GetInt("PutSeatBeltCoinsPenalty", 10);
			
		}
		set{
			PlayerPrefs.SetInt("PutSeatBeltCoinsPenalty", value);
			PlayerPrefs.Save();
		}
	}


	public static int RewardVideo_Coins
	{
		get{
			return PlayerPrefs.GetInt("RewardVideo_Coins", 100);
			
		}
		set{
			PlayerPrefs.SetInt("RewardVideo_Coins", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Unlock prices default to 6000 coins for free drive and 5000 for challenges.
	/// </summary>
	public static int UnlockFreeDrive_Coins
	{
		get{
			return PlayerPrefs.GetInt("UnlockFreeDrive_Coins", 6000);
			
		}
		set{
			PlayerPrefs.SetInt("UnlockFreeDrive_Coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int UnlockChallenges_Coins
	{
		get{
			return PlayerPrefs.GetInt("UnlockChallenges_Coins", 5000);
			
		}
		set{
			PlayerPrefs.SetInt("UnlockChallenges_Coins", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Three revive prices: 50, 70 and 100 coins by default.
	/// </summary>
	public static int Revive_Coins
	{
		get{
			return PlayerPrefs.GetInt("Revive_Coins", 50);
			
		}
		set{
			PlayerPrefs.SetInt("Revive_Coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Revive_Coins_2
	{
		get{
			return PlayerPrefs.GetInt("Revive_Coins_2", 70);
			
		}
		set{
			PlayerPrefs.SetInt("Revive_Coins_2", value);
			PlayerPrefs.Save();
		}
	}

	public static int Revive_Coins_3
	{
		get{
			return PlayerPrefs.GetInt("Revive_Coins_3", 100);
			
		}
		set{
			PlayerPrefs.SetInt("Revive_Coins_3", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Free-drive tuning values with defaults 10, 5 and 15, each under its own key.
	/// </summary>
	public static int FreeDrive_Coin_Collection
	{
		get{
			return PlayerPrefs.GetInt("FreeDrive_Coin_Collection", 10);
			
		}
		set{
			PlayerPrefs.SetInt("FreeDrive_Coin_Collection", value);
			PlayerPrefs.Save();
		}
	}

	public static int FreeDrive_Coin_Spawn
	{
		get{
			return PlayerPrefs.GetInt("FreeDrive_Coin_Spawn", 5);
			
		}
		set{
			PlayerPrefs.SetInt("FreeDrive_Coin_Spawn", value);
			PlayerPrefs.Save();
		}
	}

	public static int FreeDrive_Destruct_Time
	{
		get{
			return PlayerPrefs.GetInt("FreeDrive_Destruct_Time", 15);
			
		}
		set{
			PlayerPrefs.SetInt("FreeDrive_Destruct_Time", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Timers are kept only for the levels named in their keys: 2, 5, 8, 12, 15, 18, 22 and 24. Any
	/// other level has no property here.
	/// </summary>
	public static int Challenges_Timer_Level_2
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_2", 30);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_2", value);
			PlayerPrefs.Save();
		}
	}

	public static int Challenges_Timer_Level_5
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_5", 60);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_5", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_8
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_8", 40);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_8", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_12
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_12", 90);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_12", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_15
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_15", 60);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_15", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_18
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_18", 130);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_18", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_22
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_22", 50);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_22", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Challenges_Timer_Level_24
	{
		get{
			return PlayerPrefs.GetInt("Challenges_Timer_Level_24", 50);
			
		}
		set{
			PlayerPrefs.SetInt("Challenges_Timer_Level_24", value);
			PlayerPrefs.Save();
		}
	}




	/// <summary>
	/// Minimum speeds exist only for levels 4, 9, 14, 19 and 23. Their defaults rise from 90 to
	/// 140.
	/// </summary>
	public static int Minimum_Speed_Level_4
	{
		get{
			return PlayerPrefs.GetInt("Minimum_Speed_Level_4", 90);
			
		}
		set{
			PlayerPrefs.SetInt("Minimum_Speed_Level_4", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Minimum_Speed_Level_9
	{
		get{
			return PlayerPrefs.GetInt("Minimum_Speed_Level_9", 110);
			
		}
		set{
			PlayerPrefs.SetInt("Minimum_Speed_Level_9", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Minimum_Speed_Level_14
	{
		get{
			return PlayerPrefs.GetInt("Minimum_Speed_Level_14", 120);
			
		}
		set{
			PlayerPrefs.SetInt("Minimum_Speed_Level_14", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Minimum_Speed_Level_19
	{
		get{
			return PlayerPrefs.GetInt("Minimum_Speed_Level_19", 130);
			
		}
		set{
			PlayerPrefs.SetInt("Minimum_Speed_Level_19", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Minimum_Speed_Level_23
	{
		get{
			return PlayerPrefs.GetInt("Minimum_Speed_Level_23", 140);
			
		}
		set{
			PlayerPrefs.SetInt("Minimum_Speed_Level_23", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// An increment such as GamePlayCounter++ runs the getter and then the setter, so every
	/// increment saves to disk once.
	/// </summary>
	public static int GamePlayCounter
	{
		get{
			return PlayerPrefs.GetInt("GamePlayCounter", 0);
			
		}
		set{
			PlayerPrefs.SetInt("GamePlayCounter", value);
			PlayerPrefs.Save();
		}
	}

	public static int SessionCounter
	{
		get{
			return PlayerPrefs.GetInt("SessionCounter", 0);
			
		}
		set{
			PlayerPrefs.SetInt("SessionCounter", value);
			PlayerPrefs.Save();
		}
	}

	public static int StoreAccessCounter
	{
		get{
			return PlayerPrefs.GetInt("StoreAccessCounter", 0);
			
		}
		set{
			PlayerPrefs.SetInt("StoreAccessCounter", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Start reads this same key straight from PlayerPrefs without passing a default, so the
	/// default here does not apply there.
	/// </summary>
	public static string CurrentCar
	{
		get{
			return PlayerPrefs.GetString("CurrentCar", "Nissan_370z");
			
		}
		set{
			PlayerPrefs.SetString("CurrentCar", value);
			PlayerPrefs.Save();
		}
	}
    public static bool ComboPurchased
    {
        get
        {
            return PlayerPrefsX.GetBool("ComboPurchased",false);
        }
        set
        {
            PlayerPrefsX.SetBool("ComboPurchased", value);
            PlayerPrefs.Save();
        }
    }

	/// <summary>
	/// Defaults to false. Once saved as true, it stays true across launches until something stores
	/// false.
	/// </summary>
	public static bool AdsRemoved
	{
		get{
			return PlayerPrefsX.GetBool("AdsRemoved", false);
			
		}
		set{
			PlayerPrefsX.SetBool("AdsRemoved", value);
			PlayerPrefs.Save();
		}
	}
	

	public static int NoOFAdsWatched
	{
		get{
			return PlayerPrefs.GetInt("NoOFAdsWatched", 0);
		}
		set{
			PlayerPrefs.SetInt("NoOFAdsWatched", value);
			PlayerPrefs.Save();
		}
	}
	public static int NoOFAdsWatchedForCoins
	{
		get{
			return PlayerPrefs.GetInt("NoOFAdsWatchedForCoins", 0);
		}
		set{
			PlayerPrefs.SetInt("NoOFAdsWatchedForCoins", value);
			PlayerPrefs.Save();
		}
	}

	public static string advertising_ID
	{
		get
		{
			return PlayerPrefs.GetString("advertising_ID", string.Empty);
			
		}
		set
		{
			PlayerPrefs.SetString("advertising_ID", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// The getter returns a 15-element array filled with false when nothing is stored. To keep a
	/// change to one element, assign the whole array back through the setter, which saves it.
	/// Assigning null writes the currently stored array back instead of clearing it.
	/// </summary>
	public static bool[] isCarUnlockPopUpShown
	{
		get{
			return PlayerPrefsX.GetBoolArray("isCarUnlockPopUpShown", false, 15);
		}
		set
		{
			PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", value ?? isCarUnlockPopUpShown);
			PlayerPrefs.Save();
		}
	}


	public static int Last_Current_Index
	{
		get{
			
			return PlayerPrefs.GetInt ("Last_Current_Index", 0);
			
		}
		set{
			
			PlayerPrefs.SetInt("Last_Current_Index", value);
			PlayerPrefs.Save();
			
		}
	}
	
	public static bool CarUnlockBlip
	{
		get{
			return PlayerPrefsX.GetBool("CarUnlockBlip", false);
			
		}
		set{
			PlayerPrefsX.SetBool("CarUnlockBlip", value);
			PlayerPrefs.Save();
		}
	}
	public static int CarUnlockPopUpNumber
	{
		get{
			return PlayerPrefs.GetInt("CarUnlockPopUpNumber", 0);
			
		}
		set{
			PlayerPrefs.SetInt("CarUnlockPopUpNumber", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Called without a default argument, so a missing key gets whatever default PlayerPrefsX uses.
	/// </summary>
	public static bool UnlockEveryCar
	{
		get{
			return PlayerPrefsX.GetBool("UnlockEveryCar");
			
		}
		set{
			PlayerPrefsX.SetBool("UnlockEveryCar", value);
			PlayerPrefs.Save();
		}
	}

	public static bool IsColorPickerPurchased
	{
		get{
			return PlayerPrefsX.GetBool("IsColorPickerPurchased", false);
			
		}
		set{
			PlayerPrefsX.SetBool("IsColorPickerPurchased", value);
			PlayerPrefs.Save();
		}
	}



	public static string CurrentlyChosenCharacter
	{
		get{
			return PlayerPrefs.GetString("CurrentlyChosenCharacter");
			
		}
		set{
			PlayerPrefs.SetString("CurrentlyChosenCharacter", value);
			PlayerPrefs.Save();
		}
	}




	/// <summary>
	/// Runs once when the component starts in a scene. It brings two session statics back in line
	/// with saved data: the tilt value and the vehicle enum.
	/// </summary>
	private void Start()
	{
		// Reads a float under "sensitivity" plus the current car's name, with 1 as the default.
		// The int cast drops the fraction, so a stored 2.7 gives 2 and the default gives 1.
		tiltSensitivity = (int)PlayerPrefs.GetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), 1f);

		// Compares the saved type text with each enum name in turn. If none of the four match,
		// currentVehicleType keeps whatever value it already held.
		if(CurrentCarType == AllVehicleTypes.FIRE_TRUCK.ToString())
		{
			currentVehicleType = AllVehicleTypes.FIRE_TRUCK;
		}
		else if(CurrentCarType == AllVehicleTypes.AMBULANCE.ToString())
		{
			currentVehicleType = AllVehicleTypes.AMBULANCE;
		}
		else if(CurrentCarType == AllVehicleTypes.POLICE_CAR.ToString())
		{
			currentVehicleType = AllVehicleTypes.POLICE_CAR;
		}
		else if(CurrentCarType == AllVehicleTypes.SWAT.ToString())
		{
			currentVehicleType = AllVehicleTypes.SWAT;
		}
	}


	/// <summary>
	/// Defaults to the FIRE_TRUCK name. The setter accepts any text, but Start only acts on text
	/// equal to one of the four emergency names.
	/// </summary>
	public static string CurrentCarType
	{
		get{
			
			return PlayerPrefs.GetString ("CurrentCarType", AllVehicleTypes.FIRE_TRUCK.ToString());
			
		}
		set{
			
			PlayerPrefs.SetString("CurrentCarType", value);
			PlayerPrefs.Save();
			
		}
		
	}


	
	public static bool IsManualTransmission
	{
		get{
			
			return PlayerPrefsX.GetBool("IsManualTransmission", false);
			
		}
		set{
			PlayerPrefsX.SetBool("IsManualTransmission", value);
			PlayerPrefs.Save();
		}
	}



	/// <summary>
	/// Purchase prices for the free-drive cars. The first defaults to 0 and the rest rise from 3500
	/// to 28000. Each is stored, so a saved value replaces the default.
	/// </summary>
	public static int Nissan_370z_coins
	{
		get{
			return PlayerPrefs.GetInt("Nissan_370z_coins", 0);
			
		}
		set{
			PlayerPrefs.SetInt("Nissan_370z_coins", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Saved under "Ford_Mustang_1969coins", which has no underscore before "coins". Trace this
	/// value by that exact key.
	/// </summary>
	public static int Ford_Mustang_1969_coins
	{
		get{
			return PlayerPrefs.GetInt("Ford_Mustang_1969coins", 3500);
			
		}
		set{
			PlayerPrefs.SetInt("Ford_Mustang_1969coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Range_Rover_coins
	{
		get{
			return PlayerPrefs.GetInt("Range_Rover_coins", 4000);
			
		}
		set{
			PlayerPrefs.SetInt("Range_Rover_coins", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Saved under "Zonvord_Wraith" with no "_coins" suffix. This key string differs from the
	/// property name.
	/// </summary>
	public static int Zonvord_Wraith_coins
	{
		get{
			return PlayerPrefs.GetInt("Zonvord_Wraith", 5000);
			
		}
		set{
			PlayerPrefs.SetInt("Zonvord_Wraith", value);
			PlayerPrefs.Save();
		}
	}

	public static int Jeep_Wrangler_Rubicon_coins
	{
		get{
			return PlayerPrefs.GetInt("Jeep_Wrangler_Rubicon_coins", 5500);
			
		}
		set{
			PlayerPrefs.SetInt("Jeep_Wrangler_Rubicon_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Aston_Martin_DB5_coins
	{
		get{
			return PlayerPrefs.GetInt("Aston_Martin_DB5_coins", 6500);
			
		}
		set{
			PlayerPrefs.SetInt("Aston_Martin_DB5_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Chevrolet_Pick_Up_coins
	{
		get{
			return PlayerPrefs.GetInt("Chevrolet_Pick_Up_coins", 9500);
			
		}
		set{
			PlayerPrefs.SetInt("Chevrolet_Pick_Up_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Nissan_GTR_coins
	{
		get{
			return PlayerPrefs.GetInt("Nissan_GTR_coins", 10500);
			
		}
		set{
			PlayerPrefs.SetInt("Nissan_GTR_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Audi_R8_coins
	{
		get{
			return PlayerPrefs.GetInt("Audi_R8_coins", 12000);
			
		}
		set{
			PlayerPrefs.SetInt("Audi_R8_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Ferrari_458_coins
	{
		get{
			return PlayerPrefs.GetInt("Ferrari_458_coins", 14500);
			
		}
		set{
			PlayerPrefs.SetInt("Ferrari_458_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Hummer_H3_coins
	{
		get{
			return PlayerPrefs.GetInt("Hummer_H3_coins", 16500);
			
		}
		set{
			PlayerPrefs.SetInt("Hummer_H3_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Toyota_GT86_coins
	{
		get{
			return PlayerPrefs.GetInt("Toyota_GT86_coins", 19000);
			
		}
		set{
			PlayerPrefs.SetInt("Toyota_GT86_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Lamborghini_Gallardo_coins
	{
		get{
			return PlayerPrefs.GetInt("Lamborghini_Gallardo_coins", 26000);
			
		}
		set{
			PlayerPrefs.SetInt("Lamborghini_Gallardo_coins", value);
			PlayerPrefs.Save();
		}
	}

	public static int Mercedes_AMG_SLS_coins
	{
		get{
			return PlayerPrefs.GetInt("Mercedes_AMG_SLS_coins", 28000);
			
		}
		set{
			PlayerPrefs.SetInt("Mercedes_AMG_SLS_coins", value);
			PlayerPrefs.Save();
		}
	}





	/// <summary>
	/// Each emergency vehicle has a base price plus two upgrade prices. For the fire truck these
	/// default to 2000, 8000 and 10000.
	/// </summary>
	public static int firetruck_coins
	{
		get{
			return PlayerPrefs.GetInt("firetruck_coins", 2000);
			
		}
		set{
			PlayerPrefs.SetInt("firetruck_coins", value);
			PlayerPrefs.Save();
		}
	}

	
	public static int firetruck_upgrade_1
	{
		get{
			return PlayerPrefs.GetInt("firetruck_upgrade_1", 8000);
			
		}
		set{
			PlayerPrefs.SetInt("firetruck_upgrade_1", value);
			PlayerPrefs.Save();
		}
	}

	public static int firetruck_upgrade_2
	{
		get{
			return PlayerPrefs.GetInt("firetruck_upgrade_2", 10000);
			
		}
		set{
			PlayerPrefs.SetInt("firetruck_upgrade_2", value);
			PlayerPrefs.Save();
		}
	}


	public static int Ambulance_coins
	{
		get{
			return PlayerPrefs.GetInt("Ambulance_coins", 3000);
			
		}
		set{
			PlayerPrefs.SetInt("Ambulance_coins", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Ambulance_upgrade_1
	{
		get{
			return PlayerPrefs.GetInt("Ambulance_upgrade_1", 11000);
			
		}
		set{
			PlayerPrefs.SetInt("Ambulance_upgrade_1", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Ambulance_upgrade_2
	{
		get{
			return PlayerPrefs.GetInt("Ambulance_upgrade_2", 12500);
			
		}
		set{
			PlayerPrefs.SetInt("Ambulance_upgrade_2", value);
			PlayerPrefs.Save();
		}
	}




	public static int Dodge_Charger_Police_coins
	{
		get{
			return PlayerPrefs.GetInt("Dodge_Charger_Police_coins", 3800);
			
		}
		set{
			PlayerPrefs.SetInt("Dodge_Charger_Police_coins", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Dodge_Charger_Police_upgrade_1
	{
		get{
			return PlayerPrefs.GetInt("Dodge_Charger_Police_upgrade_1", 14000);
			
		}
		set{
			PlayerPrefs.SetInt("Dodge_Charger_Police_upgrade_1", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int Dodge_Charger_Police_upgrade_2
	{
		get{
			return PlayerPrefs.GetInt("Dodge_Charger_Police_upgrade_2", 16000);
			
		}
		set{
			PlayerPrefs.SetInt("Dodge_Charger_Police_upgrade_2", value);
			PlayerPrefs.Save();
		}
	}




	public static int GazTiger_coins
	{
		get{
			return PlayerPrefs.GetInt("GazTiger_coins", 4200);
			
		}
		set{
			PlayerPrefs.SetInt("GazTiger_coins", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int GazTiger_upgrade_1
	{
		get{
			return PlayerPrefs.GetInt("GazTiger_upgrade_1", 18000);
			
		}
		set{
			PlayerPrefs.SetInt("GazTiger_upgrade_1", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int GazTiger_upgrade_2
	{
		get{
			return PlayerPrefs.GetInt("GazTiger_upgrade_2", 20000);
			
		}
		set{
			PlayerPrefs.SetInt("GazTiger_upgrade_2", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Stored as text with "0" as the default. Callers that need a number must parse it.
	/// </summary>
	public static string lastPlayedLevel
	{
		get{
			
			return PlayerPrefs.GetString("lastPlayedLevel", "0");
			
		}
		set{
			
			PlayerPrefs.SetString("lastPlayedLevel", value);
			PlayerPrefs.Save();
			
		}
	}

	// IAP prices
	public static string Lamborghini_Gallardo_IAP
	{
		// The price properties hold display text such as "$ 1.99", not numbers. The default text
		// shows until a setter stores a different string.
		get{
			return PlayerPrefs.GetString("Lamborghini_Gallardo_IAP", "$ 1.99");
			
		}
		set{
			PlayerPrefs.SetString("Lamborghini_Gallardo_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Mercedes_AMG_SLS_IAP
	{
		get{
			return PlayerPrefs.GetString("Mercedes_AMG_SLS_IAP", "$ 2.99");
			
		}
		set{
			PlayerPrefs.SetString("Mercedes_AMG_SLS_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Zotye_E200_IAP
	{
		get{
			return PlayerPrefs.GetString("Zotye_E200_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Zotye_E200_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Ambulance_IAP
	{
		get{
			return PlayerPrefs.GetString("Ambulance_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Ambulance_IAP", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Saved under "dodge_charger_IAP", a key not built from the property name. Trace it by that
	/// key string.
	/// </summary>
	public static string Police_Car_IAP
	{
		get{
			return PlayerPrefs.GetString("dodge_charger_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("dodge_charger_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Gaz_Tiger_IAP
	{
		get{
			return PlayerPrefs.GetString("GazTiger_IAP", "$ 1.99");
			
		}
		set{
			PlayerPrefs.SetString("GazTiger_IAP", value);
			PlayerPrefs.Save();
		}
	}
	
	public static string Dodge_Charger_IAP
	{
		get{
			return PlayerPrefs.GetString("Dodge_Charger_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Dodge_Charger_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Mclaren_MP4_IAP
	{
		get{
			return PlayerPrefs.GetString("Mclaren_MP4_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Mclaren_MP4_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Kahn_WB_12_Vengeance_IAP
	{
		get{
			return PlayerPrefs.GetString("Kahn_WB_12_Vengeance_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Kahn_WB_12_Vengeance_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string GMC_Yukov_IAP
	{
		get{
			return PlayerPrefs.GetString("GMC_Yukov_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("GMC_Yukov_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Koenigsegg_Agera_R_IAP
	{
		get{
			return PlayerPrefs.GetString("Koenigsegg_Agera_R_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Koenigsegg_Agera_R_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Raptor_IAP
	{
		get{
			return PlayerPrefs.GetString("Raptor_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Raptor_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Bmw_M6_GT3_IAP
	{
		get{
			return PlayerPrefs.GetString("Bmw_M6_GT3_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Bmw_M6_GT3_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Aston_Martin_DB11_IAP
	{
		get{
			return PlayerPrefs.GetString("Aston_Martin_DB11_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Aston_Martin_DB11_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Ferrari_Enzo_IAP
	{
		get{
			return PlayerPrefs.GetString("Ferrari_Enzo_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Ferrari_Enzo_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Jaguar_XJ_220_IAP
	{
		get{
			return PlayerPrefs.GetString("Jaguar_XJ_220_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Jaguar_XJ_220_IAP", value);
			PlayerPrefs.Save();
		}
	}

	public static string Dodge_Charger_Police_IAP
	{
		get{
			return PlayerPrefs.GetString("Dodge_Charger_Police_IAP", "$ 0.99");
			
		}
		set{
			PlayerPrefs.SetString("Dodge_Charger_Police_IAP", value);
			PlayerPrefs.Save();
		}
	}



	public static int colorsliderunlock_coins
	{
		get{
			return PlayerPrefs.GetInt("colorsliderunlock_coins", 5200);
			
		}
		set{
			PlayerPrefs.SetInt("colorsliderunlock_coins", value);
			PlayerPrefs.Save();
		}
	}




	/// <summary>
	/// An int index with 0 as the default. This class does not limit which values are allowed.
	/// </summary>
	public static int CurrentControl
	{
	get{
		
		return PlayerPrefs.GetInt("CurrentControl", 0);
		
	}
	set{
		
		PlayerPrefs.SetInt("CurrentControl", value);
		PlayerPrefs.Save();
		
		}
	}
	
	/// <summary>
	/// All four vehicle unlock flags default to false, the fire truck included, until something
	/// stores true.
	/// </summary>
	public static bool isFireTruckUnlocked
	{
		get{
			return PlayerPrefsX.GetBool("isFireTruckUnlocked", false);
			
		}
		set
		{
			PlayerPrefsX.SetBool("isFireTruckUnlocked", value);
			PlayerPrefs.Save();
		}
	}

	public static bool isAmbulanceUnlocked
	{
		get{
			return PlayerPrefsX.GetBool("isAmbulanceUnlocked", false);
			
		}
		set
		{
			PlayerPrefsX.SetBool("isAmbulanceUnlocked", value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool isPoliceCarUnlocked
	{
		get{
			return PlayerPrefsX.GetBool("isPoliceCarUnlocked", false);
			
		}
		set
		{
			PlayerPrefsX.SetBool("isPoliceCarUnlocked", value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool isSwatCarUnlocked
	{
		get{
			return PlayerPrefsX.GetBool("isSwatCarUnlocked", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isSwatCarUnlocked", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Stored as display text in the form "Chapter 1 : 1", not as a number.
	/// </summary>
	public static string LastUnlockedLevel
	{
		get
		{
			return PlayerPrefs.GetString("LastUnlockedLevel", "Chapter 1 : 1");
		}
		set
		{
			PlayerPrefs.SetString("LastUnlockedLevel", value);
			PlayerPrefs.Save();
		}
	}



	
	
	public static bool missionsUnlockedBlip
	{
		get{
			return PlayerPrefsX.GetBool("missionsUnlockedBlip", false);
			
		}
		set{
			PlayerPrefsX.SetBool("missionsUnlockedBlip", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// One int per chapter, each defaulting to 0, under keys that include the chapter number.
	/// </summary>
	public static int pageStatusChapter1
	{
		get{
			return PlayerPrefs.GetInt("pageStatusChapter1", 0);
			
			}
		set
		{
			PlayerPrefs.SetInt("pageStatusChapter1", value);
			PlayerPrefs.Save();
		}
	}

	public static int pageStatusChapter2
	{
		get{
			return PlayerPrefs.GetInt("pageStatusChapter2", 0);
			
			}
		set
		{
			PlayerPrefs.SetInt("pageStatusChapter2", value);
			PlayerPrefs.Save();
		}
	}

	public static int pageStatusChapter3
	{
		get{
			return PlayerPrefs.GetInt("pageStatusChapter3", 0);
			
			}
		set
		{
			PlayerPrefs.SetInt("pageStatusChapter3", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Sound effects and music volumes are floats defaulting to 6, each under its own key.
	/// </summary>
	public static float sfx
	{
		get
		{
			return PlayerPrefs.GetFloat("sfx", 6f);
		}
		set
		{
			PlayerPrefs.SetFloat("sfx", value);
			PlayerPrefs.Save();
		}
	}

	public static float music
	{
		get
		{
			return PlayerPrefs.GetFloat("music", 6f);
		}
		set
		{
			PlayerPrefs.SetFloat("music", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Returns the reward text for a day index. A stored non-empty DailyRewards array takes
	/// priority, and each call reads it from PlayerPrefs again. Otherwise it falls back to the
	/// built-in list, so with nothing stored, day 2 gives "coins:1200". The day must lie within the
	/// array in use, or indexing throws IndexOutOfRangeException. A stored array shorter than eight
	/// therefore fails on days the built-in list would accept.
	/// </summary>
	public static string GetDailyReward(int day)
	{

		// The stored array is fetched up to three times here: once for the null check, once for
		// the length and once for the lookup.
		if(PlayerPrefsX.GetStringArray("DailyRewards") != null && PlayerPrefsX.GetStringArray("DailyRewards").Length > 0)
			return PlayerPrefsX.GetStringArray("DailyRewards")[day];
		
		return dailyRewards[day];
	}

	
	/// <summary>
	/// Works like GetDailyReward, but uses the DailyRewardsAlternate key and the
	/// dailyRewards_alternate fallback. The same bound on day applies.
	/// </summary>
	public static string GetDailyRewardAlternate(int day)
	{
		
		if(PlayerPrefsX.GetStringArray("DailyRewardsAlternate") != null &&  PlayerPrefsX.GetStringArray("DailyRewardsAlternate").Length > 0)
			return PlayerPrefsX.GetStringArray("DailyRewardsAlternate")[day];
		
		return dailyRewards_alternate[day];
	}



	/// <summary>
	/// An int defaulting to 0. Like every property here, it is saved on each assignment.
	/// </summary>
	public static int GALevelTime
	{
		get{
			
			return PlayerPrefs.GetInt("GALevelTime", 0);
			
		}
		set{
			
			PlayerPrefs.SetInt("GALevelTime", value);
			PlayerPrefs.Save();
			
		}
	}
	
	
	#endregion
	
	
}
