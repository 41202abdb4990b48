/*
 * Persists rate-prompt state in PlayerPrefs: the day and year the prompt was last shown, a
 * three-star count that is reset once that day has passed, per-mode level star flags, and the
 * rated flag. One persistent instance calls InitialiseApprater at startup, and
 * RecordAppraterShownTime must store today's date for the resets to stop.
 */
using UnityEngine;
using System;

public class AppraterManager : MonoBehaviour
{
	
	public static AppraterManager instance;
	
	/// <summary>
	/// Only the first instance survives scene loads and runs the daily reset, and any later copy
	/// destroys itself, so the reset happens once per launch.
	/// </summary>
	void Awake()
	{
		if (instance==null)
		{
			instance=this;
			DontDestroyOnLoad(gameObject);
			InitialiseApprater ();
		}
		else if (instance!=this)
		{
			Destroy (gameObject);
		}
	}
	
	/// <summary>
	/// Records the DateAppraterShown and YearAppraterShown when dialogue is made.
	/// </summary>
	public static void RecordAppraterShownTime()
	{
		// Day-of-year and year are stored separately, and IsSameDay compares both because day
		// numbers repeat every year.
		DateAppraterShown=DateTime.Now.DayOfYear;
		YearAppraterShown=DateTime.Now.Year;
	}

	/// <summary>
	/// The date apprater shown.
	/// </summary>
	public static int DateAppraterShown
	{
		set{
			
			PlayerPrefs.SetInt ("DateAppraterShown",value);
			PlayerPrefs.Save ();
		}
		get{
			
			return PlayerPrefs.GetInt ("DateAppraterShown",0);
		}
	}
	
	/// <summary>
	/// The year apprater shown.
	/// </summary>
	public static int YearAppraterShown
	{
		set{
			
			PlayerPrefs.SetInt ("YearAppraterShown",value);
			PlayerPrefs.Save ();
		}
		get{
			
			return PlayerPrefs.GetInt ("YearAppraterShown",0);
		}
	}
	
	/// <summary>
	/// Determines whether this instance is dialogue should show - same day.
	/// </summary>
	/// <returns><c>true</c> if this instance is dialogue show; otherwise, <c>false</c>.</returns>
	public static bool IsSameDay ()
	{
		if(DateAppraterShown==DateTime.Now.DayOfYear)
		{
			if(YearAppraterShown==DateTime.Now.Year)
			{
				return true;
			}
		}
		// Returns false when the stored date is earlier: day 300 of last year against today's day
		// 10 has an earlier year, and the unset default of day 0, year 0 also lands here. A stored
		// date later than today falls through to true.
		if((DateAppraterShown<DateTime.Now.DayOfYear && YearAppraterShown<=DateTime.Now.Year) || YearAppraterShown<DateTime.Now.Year)
		{
			return false;
		}
		
		return true;
	}

	public static void InitialiseApprater ()
	{
		if(!IsSameDay())
		{
			// Runs on every launch while the stored date is earlier, so the count restarts each
			// session until RecordAppraterShownTime stores today's date.
			Times3StarAchieved=0;
		}
    }



	/// <summary>
	/// The times 3 star achieved.
	/// </summary>
	public static int Times3StarAchieved
	{
		set{
			
			PlayerPrefs.SetInt ("Times3StarAchieved",value);
			PlayerPrefs.Save ();
		}
		get{
			
			return PlayerPrefs.GetInt ("Times3StarAchieved",0);
		}
	}

	/// <summary>
	/// Returns the level stars for the given level
	/// 1 = Star 0 = No Star
	/// </summary>
	/// <returns>The level stars.</returns>
	/// <param name="levelNum">Level number.</param>
	public static int GetLevelStars(int levelNum)
	{
		// Each mode has its own key prefix, so the same level number is tracked separately per
		// mode, and a missing key or any other mode gives 0.
		if(RALVENIXGameConstants.gameModePF==GameModePF.TRAINING)
		{
			return PlayerPrefs.GetInt ("AppraterTrainingLevel_1_"+levelNum);
		}
		else if(RALVENIXGameConstants.gameModePF==GameModePF.CHALLENGE)
		{
			return PlayerPrefs.GetInt ("AppraterChallengeLevel_2_"+levelNum);
		}
		else if(RALVENIXGameConstants.gameModePF==GameModePF.SPECIAL_OPS)
		{
			return PlayerPrefs.GetInt ("AppraterSpecialOpsLevel_3_"+levelNum);
		}
		return 0;
	}

	/// <summary>
	/// Sets the level stars for the given level.
	/// </summary>
	/// <param name="levelNum">Level number.</param>
	public static void SetLevelStars(int levelNum)
	{
		if(RALVENIXGameConstants.gameModePF==GameModePF.TRAINING)
		{
			PlayerPrefs.SetInt ("AppraterTrainingLevel_1_"+levelNum,1);
		}
		else if(RALVENIXGameConstants.gameModePF==GameModePF.CHALLENGE)
		{
			PlayerPrefs.SetInt ("AppraterChallengeLevel_2_"+levelNum,1);
		}
		else if(RALVENIXGameConstants.gameModePF==GameModePF.SPECIAL_OPS)
		{
			PlayerPrefs.SetInt ("AppraterSpecialOpsLevel_3_"+levelNum,1);
		}
	}

	/// <summary>
	/// The app rated. if value is 1 user has already rated app or wants no more messages to rate app
	/// </summary>
	public static int AppRated
	{
		set{
			
			PlayerPrefs.SetInt ("AppRated",value);
			PlayerPrefs.Save ();
		}
		get{
			
			return PlayerPrefs.GetInt ("AppRated",0);
		}
	}
}
