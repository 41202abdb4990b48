/*
 * Fetches remote tuning data once at startup from a single persistent object and copies it into
 * the static fields of RALVENIXGameConstants and into stored preferences. Awake keeps one copy
 * alive across scenes, and Start launches the LoadDynamicData coroutine. That coroutine waits for
 * the cache system and does nothing when the device reports no network; otherwise it downloads a
 * JSON object and decodes it. Values under result.extras overwrite prices, rewards, timers, speeds
 * and level data links only when they parse, so a missing or malformed entry leaves the built-in
 * value in place. Daily reward lists under result.prizes are merged over the defaults and saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RALVENIXDynamic : MonoBehaviour {

	/// <summary>
	/// Holds the first copy to wake; any duplicate found in a later scene compares against it and
	/// destroys its own GameObject.
	/// </summary>
	static RALVENIXDynamic instance;

	void Awake ()
	{
		if (instance == null) {
			//If I am the first instance, make me the Singleton
			DontDestroyOnLoad (gameObject);
			// DontDestroyOnLoad is called before the field is set, and both happen only for the
			// first copy.
			instance = this;
		} else {
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if (this != instance)
				Destroy (this.gameObject);
		}
	}

	void Start(){
		// The download runs as a coroutine so frames keep rendering while it waits for the cache
		// system and the network.
		StartCoroutine(LoadDynamicData());
	}

	/// <summary>
	/// Any early exit leaves every constant at the value it already had: no network, a request
	/// error, or a missing result table. Nothing is retried.
	/// </summary>
	IEnumerator LoadDynamicData(){
		
		// check if the cache system is ready
		while (!Caching.ready){
			// Yielding null resumes on the next frame, so Caching.ready is polled once per frame
			// until it turns true.
			yield return null;
		}
		
		// check if Internet is reachable
		if(Application.internetReachability != NetworkReachability.NotReachable){
			
			// start the request to get the JSON data
			WWW req = new WWW (RALVENIXGameConstants.dynamicDataLink);
			
			// wait until it is done
			yield return req;
			
			// check if it was successful
			if (req.error == null){
				
				// convert the JSON data to a Hashtable
				Hashtable jsonData = (Hashtable)MiniJSON.jsonDecode(req.text);
				
				// get the result table from returned message
				Hashtable result = jsonData ["result"] as Hashtable;
				
				// check if its a valid table
				if (result != null) {
					
					// temp variable to hold the values
					int tempInt = RALVENIXGameConstants.InterstitialTimer;
					// Each temp starts as the field's current value, but int.TryParse writes 0 to
					// its out argument on failure. So it is the guard on each success flag, not
					// this seed, that keeps the old value. For example, an entry of "45" sets the
					// field to 45, while "abc" leaves the field untouched.
					int coinPack_1_temp = RALVENIXGameConstants.CoinPack_1;
					int coinPack_2_temp = RALVENIXGameConstants.CoinPack_2;
					int coinPack_3_temp = RALVENIXGameConstants.CoinPack_3;
					int Ambulance_coins_temp = RALVENIXGameConstants.Ambulance_coins;
					int firetruck_coins_temp = RALVENIXGameConstants.firetruck_coins;
					int Dodge_Charger_Police_coins_temp = RALVENIXGameConstants.Dodge_Charger_Police_coins;
					int GazTiger_coins_temp = RALVENIXGameConstants.GazTiger_coins;
					int Ambulance_upgrade_1_temp = RALVENIXGameConstants.Ambulance_upgrade_1;
					int firetruck_upgrade_1_temp = RALVENIXGameConstants.firetruck_upgrade_1;
					int Dodge_Charger_Police_upgrade_1_temp = RALVENIXGameConstants.Dodge_Charger_Police_upgrade_1;
					int GazTiger_upgrade_1_temp = RALVENIXGameConstants.GazTiger_upgrade_1;
					int Ambulance_upgrade_2_temp = RALVENIXGameConstants.Ambulance_upgrade_2;
					int firetruck_upgrade_2_temp = RALVENIXGameConstants.firetruck_upgrade_2;
					int Dodge_Charger_Police_upgrade_2_temp = RALVENIXGameConstants.Dodge_Charger_Police_upgrade_2;
					int GazTiger_upgrade_2_temp = RALVENIXGameConstants.GazTiger_upgrade_2;
					int colorsliderunlock_coins_temp = RALVENIXGameConstants.colorsliderunlock_coins;
					int AdditionalGiveAwayCoins_temp = RALVENIXGameConstants.AdditionalGiveAwayCoins;
					int RewardVideo_Coins_temp = RALVENIXGameConstants.RewardVideo_Coins;
					int UnlockFreeDrive_Coins_temp = RALVENIXGameConstants.UnlockFreeDrive_Coins;
					int IsInGameBannerOn_temp = RALVENIXGameConstants.IsInGameBannerOn;
					int UnlockChallenges_Coins_temp = RALVENIXGameConstants.UnlockChallenges_Coins;
					int Revive_Coins_temp = RALVENIXGameConstants.Revive_Coins;
					int Revive_Coins_2_temp = RALVENIXGameConstants.Revive_Coins_2;
					int Revive_Coins_3_temp = RALVENIXGameConstants.Revive_Coins_3;
					int FreeDrive_Coin_Collection_temp = RALVENIXGameConstants.FreeDrive_Coin_Collection;
					int FreeDrive_Coin_Spawn_temp = RALVENIXGameConstants.FreeDrive_Coin_Spawn;
					int FreeDrive_Destruct_Time_temp = RALVENIXGameConstants.FreeDrive_Destruct_Time;
					int Challenges_Timer_Level_2_temp = RALVENIXGameConstants.Challenges_Timer_Level_2;
					int Challenges_Timer_Level_5_temp = RALVENIXGameConstants.Challenges_Timer_Level_5;
					int Challenges_Timer_Level_8_temp = RALVENIXGameConstants.Challenges_Timer_Level_8;
					int Challenges_Timer_Level_12_temp = RALVENIXGameConstants.Challenges_Timer_Level_12;
					int Challenges_Timer_Level_15_temp = RALVENIXGameConstants.Challenges_Timer_Level_15;
					int Challenges_Timer_Level_18_temp = RALVENIXGameConstants.Challenges_Timer_Level_18;
					int Challenges_Timer_Level_22_temp = RALVENIXGameConstants.Challenges_Timer_Level_22;
					int Challenges_Timer_Level_24_temp = RALVENIXGameConstants.Challenges_Timer_Level_24;
					int Minimum_Speed_Level_4_temp = RALVENIXGameConstants.Minimum_Speed_Level_4;
					int Minimum_Speed_Level_9_temp = RALVENIXGameConstants.Minimum_Speed_Level_9;
					int Minimum_Speed_Level_14_temp = RALVENIXGameConstants.Minimum_Speed_Level_14;
					int Minimum_Speed_Level_19_temp = RALVENIXGameConstants.Minimum_Speed_Level_19;
					int Minimum_Speed_Level_23_temp = RALVENIXGameConstants.Minimum_Speed_Level_23;

					// interstitial timer
					if(result["interstitial_timer"] != null){
						
						// The interstitial timer sits directly under result, not under extras; the
						// value is turned into text and trimmed first, so a value of " 30 " still
						// parses as 30.
						bool temp = int.TryParse(result["interstitial_timer"].ToString().Trim(), out tempInt);
						
						if(temp)
							RALVENIXGameConstants.InterstitialTimer = tempInt;
						
					}
					
					// all the game play time dynamic constants
					Hashtable extras = result["extras"] as Hashtable;
					// extras holds every gameplay constant. If it is missing or is not a JSON
					// object, all of them keep their values, but the prize tables below are still
					// read.
					if(extras != null){
						
						// Convert.ToString turns a missing key, which a Hashtable returns as null,
						// into an empty string that fails TryParse, so absent keys are skipped
						// without throwing. The same pattern repeats for each numeric entry below.
						bool tempC1 = int.TryParse(System.Convert.ToString(extras["coin_pack_1"]).Trim(), out coinPack_1_temp);
						if(tempC1)
							RALVENIXGameConstants.CoinPack_1 = coinPack_1_temp;
						
						bool tempC2 = int.TryParse(System.Convert.ToString(extras["coin_pack_2"]).Trim(), out coinPack_2_temp);
						if(tempC2)
							RALVENIXGameConstants.CoinPack_2 = coinPack_2_temp;
						
						bool tempC3 = int.TryParse(System.Convert.ToString(extras["coin_pack_3"]).Trim(), out coinPack_3_temp);
						if(tempC3)
							RALVENIXGameConstants.CoinPack_3 = coinPack_3_temp;

						// Hashtable lookups with string keys are case-sensitive, so each key must
						// match the server's spelling exactly, including mixed-case names like
						// this one.
						bool tempA = int.TryParse(System.Convert.ToString(extras["Ambulance_coins"]).Trim(), out Ambulance_coins_temp);
						if(tempA)
							RALVENIXGameConstants.Ambulance_coins = Ambulance_coins_temp;

						bool tempF = int.TryParse(System.Convert.ToString(extras["firetruck_coins"]).Trim(), out firetruck_coins_temp);
						if(tempF)
							RALVENIXGameConstants.firetruck_coins = firetruck_coins_temp;

						bool tempD = int.TryParse(System.Convert.ToString(extras["Dodge_Charger_Police_coins"]).Trim(), out Dodge_Charger_Police_coins_temp);
						if(tempD)
							RALVENIXGameConstants.Dodge_Charger_Police_coins = Dodge_Charger_Police_coins_temp;

						bool tempG = int.TryParse(System.Convert.ToString(extras["GazTiger_coins"]).Trim(), out GazTiger_coins_temp);
						if(tempG)
							RALVENIXGameConstants.GazTiger_coins = GazTiger_coins_temp;

						bool tempAU1 = int.TryParse(System.Convert.ToString(extras["Ambulance_upgrade_1"]).Trim(), out Ambulance_upgrade_1_temp);
						if(tempAU1)
							RALVENIXGameConstants.Ambulance_upgrade_1 = Ambulance_upgrade_1_temp;

						bool tempAU2 = int.TryParse(System.Convert.ToString(extras["Ambulance_upgrade_2"]).Trim(), out Ambulance_upgrade_2_temp);
						if(tempAU2)
							RALVENIXGameConstants.Ambulance_upgrade_2 = Ambulance_upgrade_2_temp;

						bool tempFT1 = int.TryParse(System.Convert.ToString(extras["firetruck_upgrade_1"]).Trim(), out firetruck_upgrade_1_temp);
						if(tempFT1)
							RALVENIXGameConstants.firetruck_upgrade_1 = firetruck_upgrade_1_temp;
						print("fire truck upgrade " + RALVENIXGameConstants.firetruck_upgrade_1);

						bool tempFT2 = int.TryParse(System.Convert.ToString(extras["firetruck_upgrade_2"]).Trim(), out firetruck_upgrade_2_temp);
						if(tempFT2)
							RALVENIXGameConstants.firetruck_upgrade_2 = firetruck_upgrade_2_temp;
						print("fire truck upgrade 2" + RALVENIXGameConstants.firetruck_upgrade_2);

						bool tempDU1 = int.TryParse(System.Convert.ToString(extras["Dodge_Charger_Police_upgrade_1"]).Trim(), out Dodge_Charger_Police_upgrade_1_temp);
						if(tempDU1)
							RALVENIXGameConstants.Dodge_Charger_Police_upgrade_1 = Dodge_Charger_Police_upgrade_1_temp;

						bool tempDU2 = int.TryParse(System.Convert.ToString(extras["Dodge_Charger_Police_upgrade_2"]).Trim(), out Dodge_Charger_Police_upgrade_2_temp);
						if(tempDU2)
							RALVENIXGameConstants.Dodge_Charger_Police_upgrade_2 = Dodge_Charger_Police_upgrade_2_temp;

						bool tempGU1 = int.TryParse(System.Convert.ToString(extras["GazTiger_upgrade_1"]).Trim(), out GazTiger_upgrade_1_temp);
						if(tempGU1)
							RALVENIXGameConstants.GazTiger_upgrade_1 = GazTiger_upgrade_1_temp;

						bool tempGU2 = int.TryParse(System.Convert.ToString(extras["GazTiger_upgrade_2"]).Trim(), out GazTiger_upgrade_2_temp);
						if(tempGU2)
							RALVENIXGameConstants.GazTiger_upgrade_2 = GazTiger_upgrade_2_temp;
						Debug.Log("gazTiger 2 "+GazTiger_upgrade_2_temp);

						bool tempCSU = int.TryParse(System.Convert.ToString(extras["colorsliderunlock_coins"]).Trim(), out colorsliderunlock_coins_temp);
						if(tempCSU)
							RALVENIXGameConstants.colorsliderunlock_coins = colorsliderunlock_coins_temp;

						// The JSON key DefaultCoins_balance feeds the AdditionalGiveAwayCoins
						// field, and that field is only ever raised: a server value equal to or
						// below the current one is ignored.
						bool tempAGA = int.TryParse(System.Convert.ToString(extras["DefaultCoins_balance"]).Trim(), out AdditionalGiveAwayCoins_temp);
						if(tempAGA && RALVENIXGameConstants.AdditionalGiveAwayCoins < AdditionalGiveAwayCoins_temp){
							RALVENIXGameConstants.AdditionalGiveAwayCoins = AdditionalGiveAwayCoins_temp;

							// The giveaway is added to the stored coin balance only when that
							// balance is zero or below. For example, with the field at 100, a
							// server value of 200 and a stored balance of 0, the field becomes 200
							// and the balance 0 + 200 = 200. With a stored balance of 50, only the
							// field changes.
							if(Prime31.P31Prefs.getInt( RALVENIXGameConstants.KEY_COINBALANCE, 0) <= 0)
							{
								Prime31.P31Prefs.setInt( RALVENIXGameConstants.KEY_COINBALANCE, Prime31.P31Prefs.getInt( RALVENIXGameConstants.KEY_COINBALANCE, 0) + RALVENIXGameConstants.AdditionalGiveAwayCoins );
								// PlayerPrefs.Save writes Unity's preferences to disk right away
								// rather than leaving it until the application quits.
								PlayerPrefs.Save();
							}
				        }

						// The lookup key here spells coins in lower case while the field name does
						// not; only the key's spelling matters for the lookup.
						bool tempRVC = int.TryParse(System.Convert.ToString(extras["RewardVideo_coins"]).Trim(), out RewardVideo_Coins_temp);
						if(tempRVC)
							RALVENIXGameConstants.RewardVideo_Coins = RewardVideo_Coins_temp;

						bool tempUFD = int.TryParse(System.Convert.ToString(extras["UnlockFreeDrive_coins"]).Trim(), out UnlockFreeDrive_Coins_temp);
						if(tempUFD)
							RALVENIXGameConstants.UnlockFreeDrive_Coins = UnlockFreeDrive_Coins_temp;

						// The banner switch is parsed as an int like the other values. A JSON true
						// or false becomes the text True or False, which fails the parse and keeps
						// the current setting.
						bool tempIGB = int.TryParse(System.Convert.ToString(extras["InGameBanner"]).Trim(), out IsInGameBannerOn_temp);
						if(tempIGB)
							RALVENIXGameConstants.IsInGameBannerOn = IsInGameBannerOn_temp;

						bool tempUCC = int.TryParse(System.Convert.ToString(extras["unlock_challenges_coins"]).Trim(), out UnlockChallenges_Coins_temp);
						if(tempUCC)
							RALVENIXGameConstants.UnlockChallenges_Coins = UnlockChallenges_Coins_temp;

						bool tempRC = int.TryParse(System.Convert.ToString(extras["revive_coins"]).Trim(), out Revive_Coins_temp);
						if(tempRC)
							RALVENIXGameConstants.Revive_Coins = Revive_Coins_temp;

						bool tempRC2 = int.TryParse(System.Convert.ToString(extras["revive_coins_2"]).Trim(), out Revive_Coins_2_temp);
						if(tempRC2)
							RALVENIXGameConstants.Revive_Coins_2 = Revive_Coins_2_temp;

						bool tempRC3 = int.TryParse(System.Convert.ToString(extras["revive_coins_3"]).Trim(), out Revive_Coins_3_temp);
						if(tempRC3)
							RALVENIXGameConstants.Revive_Coins_3 = Revive_Coins_3_temp;

						bool tempFDCC = int.TryParse(System.Convert.ToString(extras["freedrive_coin_collection"]).Trim(), out FreeDrive_Coin_Collection_temp);
						if(tempFDCC)
							RALVENIXGameConstants.FreeDrive_Coin_Collection = FreeDrive_Coin_Collection_temp;

						bool tempFDDT = int.TryParse(System.Convert.ToString(extras["freedrive_destruct_time"]).Trim(), out FreeDrive_Destruct_Time_temp);
						if(tempFDDT)
							RALVENIXGameConstants.FreeDrive_Destruct_Time = FreeDrive_Destruct_Time_temp;

						// This key uses free_drive where its neighbours use freedrive, so server
						// entries must follow each name exactly as written here.
						bool tempFDCS = int.TryParse(System.Convert.ToString(extras["free_drive_coin_spawn"]).Trim(), out FreeDrive_Coin_Spawn_temp);
						if(tempFDCS)
							RALVENIXGameConstants.FreeDrive_Coin_Spawn = FreeDrive_Coin_Spawn_temp;
						
						// Challenge timers and, further down, minimum speeds are read only for the
						// level numbers listed here; each value is logged when it parses.
						bool tempCTL2 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_2"]).Trim(), out Challenges_Timer_Level_2_temp);
						if(tempCTL2){
							Debug.Log("challengestimerlevel_2 "+Challenges_Timer_Level_2_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_2 = Challenges_Timer_Level_2_temp;
						}

						bool tempCTL5 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_5"]).Trim(), out Challenges_Timer_Level_5_temp);
						if(tempCTL5){
							Debug.Log("challengestimerlevel_5 "+Challenges_Timer_Level_5_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_5 = Challenges_Timer_Level_5_temp;
						}

						bool tempCTL8 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_8"]).Trim(), out Challenges_Timer_Level_8_temp);
						if(tempCTL8){
							Debug.Log("challengestimerlevel_8 "+Challenges_Timer_Level_8_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_8 = Challenges_Timer_Level_8_temp;
						}

						bool tempCTL12 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_12"]).Trim(), out Challenges_Timer_Level_12_temp);
						if(tempCTL12){
							Debug.Log("challengestimerlevel_12 "+Challenges_Timer_Level_12_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_12 = Challenges_Timer_Level_12_temp;
						}

						bool tempCTL15 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_15"]).Trim(), out Challenges_Timer_Level_15_temp);
						if(tempCTL15){
							Debug.Log("challengestimerlevel_15 "+Challenges_Timer_Level_15_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_15 = Challenges_Timer_Level_15_temp;
						}

						bool tempCTL18 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_18"]).Trim(), out Challenges_Timer_Level_18_temp);
						if(tempCTL18){
							Debug.Log("challengestimerlevel_18 "+Challenges_Timer_Level_18_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_18 = Challenges_Timer_Level_18_temp;
						}

						bool tempCTL22 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_22"]).Trim(), out Challenges_Timer_Level_22_temp);
						if(tempCTL22){
							Debug.Log("challengestimerlevel_22 "+Challenges_Timer_Level_22_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_22 = Challenges_Timer_Level_22_temp;
						}

						bool tempCTL24 = int.TryParse(System.Convert.ToString(extras["challenges_timer_level_24"]).Trim(), out Challenges_Timer_Level_24_temp);
						if(tempCTL24){
							Debug.Log("challengestimerlevel_24 "+Challenges_Timer_Level_24_temp);
							RALVENIXGameConstants.Challenges_Timer_Level_24 = Challenges_Timer_Level_24_temp;
						}

						bool tempMS4 = int.TryParse(System.Convert.ToString(extras["minimum_speed_level_4"]).Trim(), out Minimum_Speed_Level_4_temp);
						if(tempMS4){
							Debug.Log("minimumspeedlevel_4 "+Minimum_Speed_Level_4_temp);
							RALVENIXGameConstants.Minimum_Speed_Level_4 = Minimum_Speed_Level_4_temp;
						}

						bool tempMS9 = int.TryParse(System.Convert.ToString(extras["minimum_speed_level_9"]).Trim(), out Minimum_Speed_Level_9_temp);
						if(tempMS9){
							Debug.Log("minimumspeedlevel_9 "+Minimum_Speed_Level_9_temp);
							RALVENIXGameConstants.Minimum_Speed_Level_9 = Minimum_Speed_Level_9_temp;
						}

						bool tempMS14 = int.TryParse(System.Convert.ToString(extras["minimum_speed_level_14"]).Trim(), out Minimum_Speed_Level_14_temp);
						if(tempMS14){
							Debug.Log("minimumspeedlevel_14 "+Minimum_Speed_Level_14_temp);
							RALVENIXGameConstants.Minimum_Speed_Level_14 = Minimum_Speed_Level_14_temp;
						}

						bool tempMS19 = int.TryParse(System.Convert.ToString(extras["minimum_speed_level_19"]).Trim(), out Minimum_Speed_Level_19_temp);
						if(tempMS19){
							Debug.Log("minimumspeedlevel_19 "+Minimum_Speed_Level_19_temp);
							RALVENIXGameConstants.Minimum_Speed_Level_19 = Minimum_Speed_Level_19_temp;
						}

						bool tempMS23 = int.TryParse(System.Convert.ToString(extras["minimum_speed_level_23"]).Trim(), out Minimum_Speed_Level_23_temp);
						if(tempMS23){
							Debug.Log("minimumspeedlevel_23 "+Minimum_Speed_Level_23_temp);
							RALVENIXGameConstants.Minimum_Speed_Level_23 = Minimum_Speed_Level_23_temp;
						}

						// The link entries use an as-string cast instead of parsing, so a missing
						// key or a non-string value leaves the current link unchanged.
						string cityDrivingDynamicDataURL = extras["city_driving_dynamic_level_data_url"] as string;
						if(cityDrivingDynamicDataURL != null){
							Debug.Log("cityDrivingDynamicDataURL " + cityDrivingDynamicDataURL );
							RALVENIXGameConstants.CityDrivingDynamicLevelDataURL = cityDrivingDynamicDataURL;
						}

						string challengeDynamicDataURL = extras["challenge_dynamic_level_data_url"] as string;
						if(challengeDynamicDataURL != null){
							Debug.Log("challengeDynamicDataURL " + challengeDynamicDataURL );
							RALVENIXGameConstants.ChallengeDynamicLevelDataURL = challengeDynamicDataURL;
						}

						// Unlike the two links above, the special ops link is stored without being
						// logged.
						string specialOpsDynamicDataURL = extras["special_ops_dynamic_level_data_url"] as string;
						if(specialOpsDynamicDataURL != null){
							RALVENIXGameConstants.SpecialOpsDynamicLevelDataURL = specialOpsDynamicDataURL;
						}
					}
				}
				
				// daily reward tables
				Hashtable prizeData = result != null ? result["prizes"] as Hashtable : null;
                
                // This lookup sits outside the result check, so result may be null here; prizeData
                // is then null and the whole prize step is skipped.
                if(prizeData != null){

					Hashtable rewardsTable = prizeData["dailyrewards"] as Hashtable;
					if(rewardsTable != null){
						// Cloning leaves the default array in RALVENIXGameConstants unchanged;
						// only the copy is filled in and saved.
						string[] rewards = (string[])RALVENIXGameConstants.dailyRewards.Clone();
						for(int i=0;i<RALVENIXGameConstants.dailyRewards.Length;i++){
							// Entries are keyed by one-based day, so index 0 reads day1. For
							// example, with a default array of length 3 and a table holding only
							// day2, the saved array is default[0], the server's day2, then
							// default[2].
							string dayReward = rewardsTable["day"+(i+1)] as string;
							if(dayReward != null){
								rewards[i] = dayReward;
							}
						}
						// The merged list is stored under DailyRewards; the default array's length
						// fixes how many days are read, so server days beyond that length are
						// ignored.
						PlayerPrefsX.SetStringArray("DailyRewards", rewards);
					}
					
					Hashtable alternateRewardsTable = prizeData["dailyrewards_alternate"] as Hashtable;
					if(alternateRewardsTable != null){
						// The alternate table is merged the same way, over its own default array,
						// and saved under its own key.
						string[] alternateRewards = (string[])RALVENIXGameConstants.dailyRewards_alternate.Clone();
						for(int i=0;i<RALVENIXGameConstants.dailyRewards_alternate.Length;i++){
							string dayReward = alternateRewardsTable["day"+(i+1)] as string;
							if(dayReward != null){
								alternateRewards[i] = dayReward;
							}
						}
						PlayerPrefsX.SetStringArray("DailyRewardsAlternate", alternateRewards);
					}
				}
			}else{
				// A failed request only logs the error; no constant or stored preference is
				// changed.
				Debug.Log(req.error);
			}
		}
	}

}
