/*
 * Loads per-level star, bonus and time targets for three level groups from JSON and stores them in
 * PlayerPrefs as int arrays. On Start the bundled text resources are parsed at once. When a
 * network is reachable, a coroutine then downloads a root document and the three group files,
 * falls back to the bundled copy for any group whose download fails, and parses everything again.
 * populateValues applies a group's targets only when its Version field is not lower than the
 * version held in RALVENIXGameConstants, and then raises that stored version. The loaded flag in
 * RALVENIXGameConstants is set only at the end of the online path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadDynamicData : MonoBehaviour 
{
	public static LoadDynamicData dynamicData;
	public SimpleJSON.JSONNode dynamic_City_Driving_Data;
	public SimpleJSON.JSONNode dynamic_Challenge_Data;
	public SimpleJSON.JSONNode dynamic_Special_Ops_Data;
	public SimpleJSON.JSONNode root_values;

	private string rootjsonstring;
	private string json_City_Driving_string; 
	private string json_Challenge_string;
	private string json_Special_Ops_string;

	void Awake () 
	{
		// The first instance claims the static slot and survives scene loads, and later copies are
		// destroyed.
		if (dynamicData == null) {
			DontDestroyOnLoad (gameObject);
			dynamicData = this;
		}
		else if (dynamicData != this) {
			Destroy (gameObject);
		}
	}

	void Start () 
	{
		if(!RALVENIXGameConstants.isLevelDynamicDataLoaded)
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Applies the bundled data first so targets exist right away. The download
				// overwrites them when it finishes, possibly many frames later.
				LoadValuesOffline();
				StartCoroutine("LoadValuesOnline");
			}
			else
			{
				LoadValuesOffline();
			}
		}
	}    
		
	IEnumerator LoadValuesOnline ()
	{
		string rooturl = RALVENIXGameConstants.dynamicDataLink;

		// The root document is fetched and parsed into root_values before the group files are
		// requested.
		WWW rootwww = new WWW (rooturl);
		yield return rootwww;

		// On error the root document is not parsed and the group files are still requested.
		if (null == rootwww.error) {
			Debug.Log ("Loaded following JSON string" + rootwww.data);     
			rootjsonstring = rootwww.data;
			root_values = SimpleJSON.JSON.Parse(rootjsonstring);
		} else {
			Debug.Log ("ERROR: " + rootwww.error); 
		}



		string url_City_Driving = RALVENIXGameConstants.CityDrivingDynamicLevelDataURL;
		string url_Challenge = RALVENIXGameConstants.ChallengeDynamicLevelDataURL;
		string url_Special_Ops = RALVENIXGameConstants.SpecialOpsDynamicLevelDataURL;

		// All three requests start here, so they download at the same time. The yields below only
		// wait for them in a fixed order.
		WWW www_CD = new WWW (url_City_Driving);
		WWW www_C  = new WWW (url_Challenge);
		WWW www_SO = new WWW (url_Special_Ops);

		yield return www_CD;

		if (null == www_CD.error) {
			Debug.Log ("Loaded following JSON string" + www_CD.text);     
			json_City_Driving_string = www_CD.text;
		} else {
			Debug.Log ("ERROR: " + www_CD.error);
			// A failed download falls back to the same bundled resource LoadValuesOffline reads,
			// so each group has text before populateValues runs.
			TextAsset bindata_local= Resources.Load("Training_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
			json_City_Driving_string = bindata_local.text;
		}

		yield return www_C;

		if (null == www_C.error) {
			Debug.Log ("Loaded following JSON string" + www_C.text);     
			json_Challenge_string = www_C.text;
		} else {
			Debug.Log ("ERROR: " + www_C.error);
			TextAsset bindata_local= Resources.Load("Missions_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
			json_Challenge_string = bindata_local.text;
		}

		yield return www_SO;

		if (null == www_SO.error) {
			Debug.Log ("Loaded following JSON string" + www_SO.text);     
			json_Special_Ops_string = www_SO.text;
		} else {
			Debug.Log ("ERROR: " + www_SO.error); 
			TextAsset bindata_local= Resources.Load("Special_Ops_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
			json_Special_Ops_string = bindata_local.text;
			Debug.Log ("Loaded following JSON string" + bindata_local.text);
		}

		// Parses all three strings again and applies each group whose version passes its check.
		populateValues ();

		RALVENIXGameConstants.isLevelDynamicDataLoaded = true;
	}

	void populateValues()
	{
		dynamic_City_Driving_Data = SimpleJSON.JSON.Parse (json_City_Driving_string);
		dynamic_Challenge_Data = SimpleJSON.JSON.Parse (json_Challenge_string);
		dynamic_Special_Ops_Data = SimpleJSON.JSON.Parse (json_Special_Ops_string);

		float cityDriving_version = dynamic_City_Driving_Data ["Version"].AsFloat;
		float challenge_version = dynamic_Challenge_Data ["Version"].AsFloat;
		float specialOps_version = dynamic_Special_Ops_Data ["Version"].AsFloat;

		// Uses >= so an equal version reapplies the same targets. If the stored version is 1.0 and
		// the download holds 1.2, the targets are written and 1.2 is stored, after which bundled
		// data at 1.0 is skipped in later parses.
		if(cityDriving_version >= RALVENIXGameConstants.dynamicVersionCityDriving)
		{
			RALVENIXGameConstants.dynamicVersionCityDriving = cityDriving_version;
			loadTargetsCityDriving();
		}

		if(challenge_version >= RALVENIXGameConstants.dynamicVersionChallenge)
		{
			RALVENIXGameConstants.dynamicVersionChallenge = challenge_version;
			loadTargetsChallenge();
		}

		if(specialOps_version >= RALVENIXGameConstants.dynamicVersionSpecialOps)
		{
			RALVENIXGameConstants.dynamicVersionSpecialOps = specialOps_version;
			loadTargetsSpecialOps();
		}
	}

	void loadTargetsCityDriving()
	{
		List<int> star_1_list = new List<int>();
		List<int> star_2_list = new List<int>();
		List<int> star_3_list = new List<int>();
		List<int> bonus_list = new List<int>();
		// Reads levels keyed "1" to "20", so each saved array holds 20 entries, with index 0 for
		// level 1.
		for (int j = 1; j < 21; j++) {
			star_1_list.Add (dynamic_City_Driving_Data[j.ToString()]["Star_1"].AsInt);
			star_2_list.Add (dynamic_City_Driving_Data[j.ToString()]["Star_2"].AsInt);
			star_3_list.Add (dynamic_City_Driving_Data[j.ToString()]["Star_3"].AsInt);
			bonus_list.Add (dynamic_City_Driving_Data[j.ToString()]["Level_Bonus"].AsInt);
		}

		// These key names are what the rest of the game reads the city-driving targets under, so
		// renaming one here breaks those reads.
		PlayerPrefsX.SetIntArray ("city_driving_star_1", star_1_list.ToArray());
		PlayerPrefsX.SetIntArray ("city_driving_star_2", star_2_list.ToArray());
		PlayerPrefsX.SetIntArray ("city_driving_star_3", star_3_list.ToArray());
		PlayerPrefsX.SetIntArray ("city_driving_bonus", bonus_list.ToArray());

		star_1_list.Clear ();
		star_2_list.Clear ();
		star_3_list.Clear ();
		bonus_list.Clear ();
	}

	void loadTargetsChallenge()
	{
		List<int> star_1_list = new List<int>();
		List<int> star_2_list = new List<int>();
		List<int> star_3_list = new List<int>();
		List<int> bonus_list = new List<int>();

		List<int> time_1stStar = new List<int>();
		List<int> time_2ndStar = new List<int>();
		List<int> time_3rdStar = new List<int>();


		// Covers the same 20 levels and also collects a time target per star, which goes into
		// three extra arrays.
		for (int j = 1; j < 21; j++) {
			star_1_list.Add (dynamic_Challenge_Data[j.ToString()]["Star_1"].AsInt);
			star_2_list.Add (dynamic_Challenge_Data[j.ToString()]["Star_2"].AsInt);
			star_3_list.Add (dynamic_Challenge_Data[j.ToString()]["Star_3"].AsInt);
			bonus_list.Add (dynamic_Challenge_Data[j.ToString()]["Level_Bonus"].AsInt);

			time_1stStar.Add (dynamic_Challenge_Data[j.ToString()]["Star_1_Time"].AsInt);
			time_2ndStar.Add (dynamic_Challenge_Data[j.ToString()]["Star_2_Time"].AsInt);
			time_3rdStar.Add (dynamic_Challenge_Data[j.ToString()]["Star_3_Time"].AsInt);

		}

		PlayerPrefsX.SetIntArray ("challenge_star_1", star_1_list.ToArray());
		PlayerPrefsX.SetIntArray ("challenge_star_2", star_2_list.ToArray());
		PlayerPrefsX.SetIntArray ("challenge_star_3", star_3_list.ToArray());
		PlayerPrefsX.SetIntArray ("challenge_bonus", bonus_list.ToArray());

		// The time targets are saved under their own keys, one array per star, in level order like
		// the star arrays.
		PlayerPrefsX.SetIntArray ("challenge_time_1", time_1stStar.ToArray());
		PlayerPrefsX.SetIntArray ("challenge_time_2", time_2ndStar.ToArray());
		PlayerPrefsX.SetIntArray ("challenge_time_3", time_3rdStar.ToArray());

		star_1_list.Clear ();
		star_2_list.Clear ();
		star_3_list.Clear ();
		bonus_list.Clear ();
		time_1stStar.Clear ();
		time_2ndStar.Clear ();
		time_3rdStar.Clear ();
	}

	void loadTargetsSpecialOps()
	{
		List<int> star_1_list = new List<int>();
		List<int> star_2_list = new List<int>();
		List<int> star_3_list = new List<int>();
		List<int> bonus_list = new List<int>();

		List<int> time_1stStar = new List<int>();
		List<int> time_2ndStar = new List<int>();
		List<int> time_3rdStar = new List<int>();


		// Uses the same 20-level layout and field names as the challenge group, saved under
		// special_ops keys.
		for (int j = 1; j < 21; j++) {
			star_1_list.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_1"].AsInt);
			star_2_list.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_2"].AsInt);
			star_3_list.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_3"].AsInt);
			bonus_list.Add (dynamic_Special_Ops_Data[j.ToString()]["Level_Bonus"].AsInt);

			time_1stStar.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_1_Time"].AsInt);
			time_2ndStar.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_2_Time"].AsInt);
			time_3rdStar.Add (dynamic_Special_Ops_Data[j.ToString()]["Star_3_Time"].AsInt);

		}

		PlayerPrefsX.SetIntArray ("special_ops_star_1", star_1_list.ToArray());
		PlayerPrefsX.SetIntArray ("special_ops_star_2", star_2_list.ToArray());
		PlayerPrefsX.SetIntArray ("special_ops_star_3", star_3_list.ToArray());
		PlayerPrefsX.SetIntArray ("special_ops_bonus", bonus_list.ToArray());

		PlayerPrefsX.SetIntArray ("special_ops_time_1", time_1stStar.ToArray());
		PlayerPrefsX.SetIntArray ("special_ops_time_2", time_2ndStar.ToArray());
		PlayerPrefsX.SetIntArray ("special_ops_time_3", time_3rdStar.ToArray());

		star_1_list.Clear ();
		star_2_list.Clear ();
		star_3_list.Clear ();
		bonus_list.Clear ();
		time_1stStar.Clear ();
		time_2ndStar.Clear ();
		time_3rdStar.Clear ();
	}

	/// <summary>
	/// Reads the three bundled JSON text resources and parses them at once. Start calls this before
	/// any download begins.
	/// </summary>
	void LoadValuesOffline() {
		TextAsset bindata_City_Driving= Resources.Load("Training_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
		json_City_Driving_string = bindata_City_Driving.text;

		TextAsset bindata_Challenge= Resources.Load("Missions_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
		json_Challenge_string = bindata_Challenge.text;

		TextAsset bindata_Special_Ops= Resources.Load("Special_Ops_Level_Data_911DS_v_1_0", typeof(TextAsset)) as TextAsset; 
		json_Special_Ops_string = bindata_Special_Ops.text;

		populateValues ();
	}
	void Update () {
	
	}
}
