/*
 * Persistent singleton holding unlock art and per-car star thresholds. On start it fills
 * minMaxStarForCars from saved PlayerPrefs, and its helpers search carStars for the nearest star
 * counts around a value. The P and M keys call the car lookups for testing.
 */
using UnityEngine;
using System;

/// <summary>
/// Each record names the PlayerPrefs keys for one car and holds the car number that
/// GetLatestUnlockedCar returns.
/// </summary>
[Serializable]
public class carUnlockStats
{
   public string minPlayerPrefs;
   public string maxPlayerPrefs;
   public int carNumber;
}
public class CarAndLevelUnlockManager : MonoBehaviour {

    public static CarAndLevelUnlockManager instance;
    public Sprite notificationSprite;
    public string subHeader;
    public Sprite[] allLevelSprites;
    public Sprite[] allCarSprites;
    public Vector3[] minMaxStarForCars;
    public carUnlockStats[] carStats;

    private int[] carStars = new int[32];

	void Awake () {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
	}

	void Start () {
        for (int i = 0; i < carStats.Length; i++)
        {
            // minMaxStarForCars needs at least carStats.Length entries.
            if(PlayerPrefs.HasKey(carStats[i].minPlayerPrefs))
            {
                minMaxStarForCars[i].x = PlayerPrefs.GetInt(carStats[i].minPlayerPrefs);
            }

            if(PlayerPrefs.HasKey(carStats[i].maxPlayerPrefs))
            {
                minMaxStarForCars[i].y = PlayerPrefs.GetInt(carStats[i].maxPlayerPrefs);
            }
            carStars[2 * i] = (int)minMaxStarForCars[i].x;
            carStars[2 * i + 1] = (int)minMaxStarForCars[i].y;
        }
	}
	
	void Update () {
        if(Input.GetKeyDown(KeyCode.P))
        {
            GetLatestUnlockedCar();
        }
        if(Input.GetKeyDown(KeyCode.M))
        {
            print(GetLatestUnlockedCar2());
        }
	}

    /// <summary>
    /// /LEVEL CHECK FOR UNLOCK
    /// </summary>
    public void CheckIfLevelIsAlreadyUnlocked()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// /CAR CHECK FOR UNLOCK
    /// </summary>
    public void CheckIfCarIsAlreadyUnlocked()
    {
        subHeader = string.Empty;
    }

    public int GetNextLowerStars(int curStars)
    {
        int lowerStars = 0;

        // Returns the largest entry not above curStars, or 0 if there is none; with entries 0, 5
        // and 10 and curStars 7, the result is 5.
        for (int i = 0; i < carStars.Length; i++)
        {
            if(carStars[i] <= curStars)
            if(lowerStars <= carStars[i])
            {
                lowerStars = carStars[i];
            }
        }

        return lowerStars;
    }

    public int GetNextHigherStars(int curStars)
    {
        int higherStars = 10000;
        
        // Returns the smallest entry above curStars, or 10000 when there is none; with entries 0,
        // 5 and 10 and curStars 7, the result is 10.
        for (int i = carStars.Length-1; i >= 0; i--)
        {
            if(carStars[i] != curStars)
            if (carStars[i] > curStars)
                 if (carStars[i] < higherStars)
                     {
                         higherStars = carStars[i];
                     }
        }

        return higherStars;
    }

    public int GetLatestUnlockedCar2()
    {
        int val = 0;

        return val;
    }


    public int GetLatestUnlockedCar()
    {
        int val=0;

        // This always reads the first record, so carStats must not be empty.
        return carStats[val].carNumber;
    }
}
