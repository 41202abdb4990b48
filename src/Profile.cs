/*
 * Keeps one persistent player-stats object and exposes each stat as a static property backed by
 * PlayerPrefs. Every setter writes and saves at once, so values survive a restart. Awake keeps the
 * first instance across scene loads and destroys any later copy. A float counter builds up frame
 * time, and UpdateDistance folds it into the distance stat. A repeating timer adds to the
 * time-spent stat every 20 seconds, and pressing P prints the main stats to the console.
 */
using UnityEngine;

public class Profile : MonoBehaviour
{
	public static Profile profile;

	private float secondsSinceDistanceUpdate = 0;

	// Use this for initialization
	void Awake()
	{
		// The first instance claims the static slot and survives scene loads. A later instance in
		// a new scene is destroyed, so only one counter and one timer run.
		if (profile == null) {
			DontDestroyOnLoad (gameObject);
			profile = this;
		}
		else if (profile != this) {
			Destroy (gameObject);
		}
	}

	void Start()
	{
		// Calls UpdateTime by name after 20 seconds, then every 20 seconds while this object is
		// active.
		InvokeRepeating ("UpdateTime", 20, 20);
	}

	public void LogAllValues()
	{
		print (DistanceTravelled + " distance travelled");
		print (GetWinRatio () + " win percentage");
		print (TimeSpent + " time spent");
		print (SignalsBroken + " signals broken");
		print (Crashes + " crashes");
		print (RevivesUsed + " revives used");
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.P)) 
		{
			LogAllValues ();
		}

		// Seconds built up since the last UpdateDistance call, which resets it.
		secondsSinceDistanceUpdate += Time.deltaTime;
	}

	// public properties
	public static string UserName 
	{
		get { return PlayerPrefs.GetString ("UserName", "Player"); } 
		set 
		{
			PlayerPrefs.SetString ("UserName", value);
			PlayerPrefs.Save ();
		}
	}

    public void UpdateDistance(int value)
    {
        // Adds the counter's whole seconds, truncated, to the stored distance, then resets the
        // counter so the same time is not added twice. An accumulated 12.7 adds 12 and drops the
        // 0.7.
        DistanceTravelled = DistanceTravelled + (int)secondsSinceDistanceUpdate;
		secondsSinceDistanceUpdate = 0;
    }

    public static int DistanceTravelled
    {
        get { return PlayerPrefs.GetInt("distance", 0); }        
        set
        {
            PlayerPrefs.SetInt("distance", value);
            PlayerPrefs.Save();
        }
    }

    public static int WinCount
    {
        get { return PlayerPrefs.GetInt("win", 0); }
        set
        {
            PlayerPrefs.SetInt("win", value);
            PlayerPrefs.Save();
        }
    }

    public static int LoseCount
    {
		get { return PlayerPrefs.GetInt("lose", 0); }
        set
        {
            PlayerPrefs.SetInt("lose", value);
            PlayerPrefs.Save();
        }
    }

    public static int TimeSpent
    {
        get { return PlayerPrefs.GetInt("TimeSpent", 0); }
        set
        {            
            PlayerPrefs.SetInt("TimeSpent", value);
            PlayerPrefs.Save();
        }
    }

    public static int CarsOwned
    {
        // The default is 1 rather than 0, so a fresh profile reports one car.
        get { return PlayerPrefs.GetInt("CarsOwned", 1); }
        set
        {
            PlayerPrefs.SetInt("CarsOwned", value);
            PlayerPrefs.Save();
        }
    }

    public static int SignalsBroken
    {
		get { return PlayerPrefs.GetInt("SignalsBroken", 0); }
        set
        {
            PlayerPrefs.SetInt("SignalsBroken", value);
            PlayerPrefs.Save();
        }
    }

    public static int Crashes
    {
		get { return PlayerPrefs.GetInt("Crashes", 0); }
        set
        {
            PlayerPrefs.SetInt("Crashes", value);
            PlayerPrefs.Save();
        }
    }

    public static int RevivesUsed
    {
		get { return PlayerPrefs.GetInt("RevivesUsed", 0); }
        set
        {
            PlayerPrefs.SetInt("RevivesUsed", value);
            PlayerPrefs.Save();
        }
    }

	void UpdateTime()
	{
		// Adds the 20 seconds since the last call.
		UpdateTimeSpent(20);
	}

    public int UpdateTimeSpent(float value)
    {
        // Truncates value to whole seconds before adding it, and the property setter saves
        // immediately.
        TimeSpent += (int)value;
        return TimeSpent;
    }

    public static int GetWinRatio()
    {
        // Gives the win percentage as an integer rounded down by integer division: 3 wins and 4
        // losses give 300 / 7 = 42. With no matches it returns 0, so it never divides by zero.
        int matches = WinCount + LoseCount;
        if (matches > 0)
        {
            return (WinCount * 100) / matches;
        }
        else
        {
            return 0;
        }
    }
}
