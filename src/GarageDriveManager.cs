/*
 * A single persistent object holds the list of level records for the whole game and survives scene
 * loads. When it first wakes it replaces that list with one read from a binary file in the
 * persistent data folder. On the run where a stored init flag is still zero, Start fills each
 * level's vehicle, mode, in-mode number and unlock flag from the vehicle table and stored
 * settings. The list in memory is written back to the same file whenever the application is
 * paused.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

/*
 * Garage Drive Manager - 
 * Contains level data for all levels of this game.
 * Also holds data like the vehicle type, the mode and whether a level is unlocked.*/

public class GarageDriveManager : MonoBehaviour {

	[System.Serializable]
	public class LevelData {
		
		public string carType;
		public bool isLevelCompleted;
		public bool isLevelUnlocked;		
		public string levelMode;
		public int index;
	}

	/// <summary>
	/// Limits deserialization to the level list, a single record or a record array; any other type
	/// name throws, so loading fails instead of building other objects.
	/// </summary>
	sealed class LevelDataBinder : SerializationBinder {

		public override Type BindToType (string assemblyName, string typeName)
		{
			Type listType = typeof(List<LevelData>);
			Type itemType = typeof(LevelData);
			Type arrayType = typeof(LevelData[]);

			if (typeName == listType.FullName
			    || (typeName != null && typeName.StartsWith ("System.Collections.Generic.List`1") && typeName.Contains (itemType.FullName + ","))) {
				return listType;
			}
			if (typeName == itemType.FullName) {
				return itemType;
			}
			if (typeName == arrayType.FullName) {
				return arrayType;
			}
			throw new SerializationException ("Unexpected type in level data: " + typeName);
		}
	}


	public static GarageDriveManager instance;
	public bool isGameCompleted;

	public List<LevelData> levels;
	

	
	public static bool AllLevelsUnlocked
	{
		get
		{
			return(PlayerPrefsX.GetBool("AllLevelsUnlocked", false));
		}
		set
		{
			PlayerPrefsX.SetBool("AllLevelsUnlocked", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Entry i is the vehicle for level i. It must have at least as many entries as the level list,
	/// or initialisation indexes past its end.
	/// </summary>
	public static string[] LevelCars = new string[]{
		"Fire",
			"Fire",
			"Fire",
			"Fire",
			"Fire",
			"Amb",
			"Amb",
			"Amb",
			"Amb",
			"Amb",
			"Police",
			"Police",
			"Police",
			"Police",
			"Police",
			"Swat",
			"Swat",
			"Swat",
			"Swat",
			"Swat",
		"Fire",
		"Fire",
		"Fire",
		"Fire",
		"Fire",
		"Amb",
		"Amb",
		"Amb",
		"Amb",
		"Amb",
		"Police",
		"Police",
		"Police",
		"Police",
		"Police",
		"Swat",
		"Swat",
		"Swat",
		"Swat",
		"Swat",
		"Amb",
		"Fire",
		"Amb",
		"Fire",
		"Police",
		"Police",
		"Amb",
		"Fire",
		"Swat",
		"Police",
		"Amb",
		"Swat",
		"Police",
		"Fire",
		"Police",
		"Swat",
		"Amb",
		"Fire",
		"Swat",
		"Swat",
		};

	public static int nextLevelNum = 1;

	
	// Use this for initialization
	void Awake () {
		
		// Only the first instance loads data and is kept; later copies destroy themselves.
		if (instance == null) {
			
			//DontDestroyOnLoad on this only if this true instance
			instance = this;
			GameObject.DontDestroyOnLoad (gameObject);
			
			GetData ();
			
		} else {
			
			if(instance != this)
			{
				Destroy(gameObject);
			}
			
		}
		
		
	}

	void Start () {

		// Start runs after Awake, so this overwrites fields of a list that may already have been
		// loaded from file.
		if (PlayerPrefs.GetInt ("LevelDataInit", 0) == 0) {
			
			InitialiselevelData ();
		}

	}

	void OnApplicationPause(bool paused) {

		if (paused) {

			SaveData ();
		}
	}
	
	
	void InitialiselevelData()
	{
		//set LevelData
		PlayerPrefs.SetInt ("LevelDataInit", 1);

		for (int i =0; i < levels.Count; i++) {

			levels [i].carType = LevelCars [i];
			if(i <= 19)
			{
				levels [i].levelMode = "Training";
				levels [i].index = i +1;
				if (PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + levels [i].index) == 1)
				{
					levels [i].isLevelUnlocked = true;
				}
			}

			else if(i >= 20 && i <= 39)
			{
				levels [i].levelMode = "Missions";
				levels [i].index = i - 19;
				if (PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_" + levels [i].index) == 1)
				{
					levels [i].isLevelUnlocked = true;
				}
			}
			else if(i >= 40)
			{
				levels [i].levelMode = "SpecialOps";
				levels [i].index = i - 39;
				if (PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_3_" + levels [i].index) == 1)
				{
					levels [i].isLevelUnlocked = true;
				}

			}
		}
		

		// The first level is opened whatever the stored flags say.
		levels [0].isLevelUnlocked = true;
		
	}


	void GetData(){

		if (File.Exists (Application.persistentDataPath + "/garageDrive.noo")) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new LevelDataBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + "/garageDrive.noo", FileMode.Open);
			// The whole list is replaced, so the level count now comes from the file.
			levels = (List<LevelData>)bf.Deserialize (file);
			file.Close ();
		} else {
			// First run: one record per LevelCars entry, filled in by InitialiselevelData.
			levels = new List<LevelData> ();
			foreach (string car in LevelCars)
				levels.Add (new LevelData ());
		}

	}
	
	void SaveData(){
		
		BinaryFormatter bf = new BinaryFormatter ();
		print ("persistent path " + Application.persistentDataPath);
		// Overwrites any earlier save.
		FileStream file = File.Create (Application.persistentDataPath + "/garageDrive.noo");
		bf.Serialize (file, levels);
		file.Close ();
		
		
	}
	
	
}
