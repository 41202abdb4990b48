/*
 * Runs one driving level as a per-frame state machine. It spawns or adopts the player's vehicle,
 * routes steering input into it while the state is INGAME, tracks elapsed or remaining seconds,
 * and moves to GAMEWIN or GAMELOSE; both end states write results and load the GameOver scene
 * before settling in OTHER. Parked receives a spot index and completes spots strictly in array
 * order, declaring the win once every MainParker is disabled. Awake publishes the instance in the
 * static gameManager field and resets health. Start must then run to pick the car and read the
 * per-level star time thresholds, because Update and the win scoring index level arrays with
 * thisLevelNumber - 1. On a win, chapter 1 stars come from remaining health and chapters 2 and 3
 * from elapsed time, and coins pay for stars not earned before plus a per-star bonus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Prime31;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake. Start, the win scoring and other code read level data through
    /// it, so it is only usable after Awake has run; if two instances exist, the last one to wake
    /// wins.
    /// </summary>
    public static GameManager gameManager = null;
    /// <summary>
    /// Selects the Update case. WAITING moves to INGAME on the first touch or click. INGAME can
    /// move to GAMEWIN, GAMELOSE or REVIVE. Both end states load GameOver and settle in OTHER.
    /// </summary>
    public AllGameStates currentGameState;
    /// <summary>
    /// Outside time trials this holds whole seconds elapsed since level load minus timeToStartGame,
    /// so it counts up. With isTimetrial it becomes maxTimeInSeconds minus that and counts down.
    /// settimer also writes it.
    /// </summary>
    [HideInInspector]
    public int timeRemaining;
    /// <summary>
    /// Seconds subtracted from the level-load clock before timeRemaining is derived. It stays zero
    /// unless assigned.
    /// </summary>
    [HideInInspector]
    public int timeToStartGame;

    /// <summary>
    /// Chooses the steering branch in Update: tilt for ACCELEROMETER, on-screen buttons for
    /// BUTTONS, and the UI steering wheel for STEERING.
    /// </summary>
    public allDrivesLocal currentDriveLocal = allDrivesLocal.STEERING;
    public allDrives currentDrive;
    public bool isFirstLevel;
    [HideInInspector]
    public Rigidbody myCarRigidbody;
    /// <summary>
    /// Parking spots in the order they must be completed. Index 0 seeds currentParkingspot and the
    /// arrow position, so the array must not be empty. Parked treats a disabled MainParker
    /// component as a finished spot.
    /// </summary>
    public MainParker[] allParkings;
    /// <summary>
    /// Optional marker placed five units above the active spot. Every use checks it for null.
    /// </summary>
    public Transform arrow;
    public string startupText;
    /// <summary>
    /// Static, so it is shared across scenes. Start clears it, and every path that ends the level
    /// sets it.
    /// </summary>
    public static bool levelEnd = false;
    /// <summary>
    /// When true, _displayPointer sends to the container car at carCounter instead of the spawned
    /// player car.
    /// </summary>
    public bool manualSelect;
    public int carCounter;

    public GameObject pointercompass;

    [HideInInspector]
    public GameObject currentParkingspot;
    [HideInInspector]
    public VehicleControl myCar;
    [HideInInspector]
    public Steering steer;
    [HideInInspector]
    public Cars curCar;
    private int currentCarNumber;
    /// <summary>
    /// Starting health. Awake overwrites the inspector value with 4, and Start then replaces it
    /// with the spawned car's Cars.health.
    /// </summary>
    public int maxDamage = 3;
    public int maxTimeInSeconds = 120;
    public bool isRaining;
    /// <summary>
    /// Holds remaining health rather than damage taken. It starts at maxDamage, chapter 1 stars are
    /// read from it on a win, and lose analytics map 2, 1 and 0 to the first, second and third
    /// crash. The initializer is always replaced in Awake and Start.
    /// </summary>
    [HideInInspector]
    public int currentDamage = 5;
    public int notificationTime = 5;

    public bool hasTimer;

    public bool isTimetrial;

    public int nextLevelNumber = 1;

    public TimeTrail tt;
    [HideInInspector]
    public int minSpeedLimit = 140;

    int successCount;

    public Sprite character;

    public Image AssignCharater;

    /// <summary>
    /// Found in Start. Its first car's transform is the spawn pose, and it becomes the parent of
    /// spawned and switched cars.
    /// </summary>
    AllCarsContainer carsContainer;

    [HideInInspector]
    public int carNumber;

    [HideInInspector]
    public int starCollectedInFreeDrive = 0;

    /// <summary>
    /// Inspector-serialised group of four boolean selection flags, each with a matching sprite
    /// array. The first flag defaults to true.
    /// </summary>
    [Serializable]
    public class characterSlect
    {
        public bool justin = true;

        public bool olivia;

        public bool micheal;
        public bool Mia;

        public Sprite[] sp_justin;

        public Sprite[] sp_olivia;

        public Sprite[] sp_micheal;

        public Sprite[] sp_mia;
    }

    public characterSlect CompanionSelect;

    public bool isFreeMode;

    string _Text = "STAY TUNED TO EXPLORE MORE OF CITY WITH YOUR FRIENDS!";

    /// <summary>
    /// Level-load time at which the revive panel opened. The REVIVE state gives up five seconds
    /// after this.
    /// </summary>
    [HideInInspector]
    float reviveStartTimer;

    DOWNLOAD_ASSET_TYPE assetType = DOWNLOAD_ASSET_TYPE.ASSET_TYPE_NONE;

    [HideInInspector]
    public bool ignoredRule = false;

    public bool headlightsON;

    /// <summary>
    /// Set once the time-trial revive has been offered, so the INGAME time-out check cannot reopen
    /// the panel. The lose analytics also use it to log an extra Revive event.
    /// </summary>
    bool revived;

    /// <summary>
    /// States handled by the switch in Update. PAUSED has no case there, so Update does nothing
    /// while it is set.
    /// </summary>
    public enum AllGameStates
    {
        WAITING, INGAME, PAUSED, GAMEWIN, GAMELOSE, REVIVE, OTHER
    }

    /// <summary>
    /// Type of currentDrive. Update branches on currentDriveLocal, not on this.
    /// </summary>
    public enum allDrives
    {
        LEFT_HAND, RIGHT_HAND, ACCELEROMETER, BUTTONS
    }

    /// <summary>
    /// Values tested by Update's steering branches. STEERING falls into the final else, which reads
    /// the on-screen wheel.
    /// </summary>
    public enum allDrivesLocal
    {
        STEERING, BUTTONS, ACCELEROMETER
    }


    [HideInInspector]
    public bool addedNewHud = false;

    [HideInInspector]
    public int HudCounter = 0;

    enum DOWNLOAD_ASSET_TYPE
    {
        PACK_1, PACK_2, PACK_3, ASSET_TYPE_NONE
    }

    [HideInInspector]
    public bool hasStartButton;
    public Sprite normalInstructorImage;
    public Sprite happyInstructorImage;
    public Sprite angryInstructorImage;

    public GameObject map;

    public bool hasInstructor;

    public int thisLevelNumber;
    public bool multiParkingLevel;

    [HideInInspector]
    public int coinsDeductedForSeatBelt = 0;
    [HideInInspector]
    public int coinsDeductedForBlinker = 0;
    [HideInInspector]
    public int coinsDeductedForRoadsigns = 0;

    [HideInInspector]
    public int totalCreditsDeducted = 0;

    [HideInInspector]
    public int coinsAddedForBlinkers = 0;
    [HideInInspector]
    public int coinsAddedForSeatBelt = 0;
    [HideInInspector]
    public int coinsAddedForRoadSigns = 0;

    [HideInInspector]
    public int totalCreditsEarned = 0;

    public bool isChallengeLevel;
    [HideInInspector]
    public bool timerStarted = false;
    public bool isSpeedLimitLevel = false;
    [HideInInspector]
    public float buttonSensitivity;
    /// <summary>
    /// Captured at the top of both the GAMEWIN and GAMELOSE handling. On a win it therefore holds
    /// the balance before that level's coins are added.
    /// </summary>
    [HideInInspector]
    public int oldCoinsBalance;
    /// <summary>
    /// Per-level elapsed-second thresholds read in Start. Finishing at or under timer 3 earns three
    /// stars and at or under timer 2 earns two; reaching timer 1 loses the level.
    /// </summary>
    private int specOpsTimer3;
    private int specOpsTimer2;
    private int specOpsTimer1;
    /// <summary>
    /// Same three thresholds for the challenge chapter, read from the challenge arrays in Start.
    /// </summary>
    private int challengeTimer3;
    private int challengeTimer2;
    private int challengeTimer1;

    //////Compass
    [HideInInspector]
    public bool timeOver = false;
    /// <summary>
    /// Compass found in Start and toggled off and on so it re-runs its enable-time setup.
    /// </summary>
    private Compass compass;

    /// <summary>
    /// Reset in Awake. LogGAReviveCoins sends one revive-cost event per counted revive.
    /// </summary>
    [HideInInspector]
    public int reviveCounter;
    public bool reverseCamByDefault;
    /// <summary>
    /// Wall-clock start of the level. On a win it is subtracted from levelOverTime to log elapsed
    /// milliseconds.
    /// </summary>
    public DateTime levelStartTime;
    public DateTime levelOverTime;
    /// <summary>
    /// Copy of GameConstants.ComboPurchased taken in Start.
    /// </summary>
    bool comboPurchased;

    /// <summary>
    /// Runs before Start. It publishes the singleton, prepares background audio, resets health and
    /// the revive count, records whether free drive is active, and points currentParkingspot at the
    /// first spot.
    /// </summary>
    void Awake()
    {
        gameManager = this;
        // A random clip is picked only when more than one exists. Random.Range with int bounds
        // excludes the upper bound, so any index from 0 to Length - 1 can come up.
        if (AudioManager.aud != null && AudioManager.aud.BGAudio.Length > 1)
        {
            GetComponent<AudioSource>().clip = AudioManager.aud.BGAudio[UnityEngine.Random.Range(0, AudioManager.aud.BGAudio.Length)];
        }

        // A spatial blend of zero plays the music as 2D sound, independent of where the listener
        // is.
        GetComponent<AudioSource>().spatialBlend = 0;

        print("current vehicle type " + RALVENIXGameConstants.CurrentCar);

        // Fixed at 4 here regardless of the inspector value. Start replaces it with the car's
        // health when a car exists.
        maxDamage = 4;
        reviveCounter = 0;
        currentDamage = maxDamage;
        // Cleared at every level start; the win path clears it again before scoring.
        RALVENIXGameConstants.gameOverByPedestrian = false;

        gameObject.AddComponent<ControlMusic>();
        if (isFreeMode)
        {
            // Static flag other code can read to know free drive is running. The non-free branch
            // resets it so it cannot carry over from an earlier level.
            RALVENIXGameConstants.isPlayingFreeDrive = true;
            // Only these two scene names send a free-drive start event. Any other free-drive scene
            // logs nothing here.
            if (SceneManager.GetActiveScene().name == "roadsigns")
            {

                GAHelper.LogEvent("FD 1 - Start", "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
            }
            else if (SceneManager.GetActiveScene().name == "roadsigns_dusk")
            {
                GAHelper.LogEvent("FD 2 - Start", "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
            }


        }
        else
        {
            RALVENIXGameConstants.isPlayingFreeDrive = false;

        }

        // Needs at least one spot. Start sets the same value again later.
        currentParkingspot = allParkings[0].gameObject;

        if (GameConstants.constants != null)
        {
            GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
        }
    }
    /// <summary>
    /// Sets up the level after every Awake has run. It logs the chapter start, picks the
    /// level-select page, spawns the chosen car unless this is a multi-parking level, derives
    /// health from the car, resets counters and time scale, and loads the star time thresholds for
    /// chapters 2 and 3.
    /// </summary>
    void Start()
    {
        Debug.Log("Level Number - this " + thisLevelNumber + " next " + nextLevelNumber);
        // Mirrors the level number into ScoreManager's static field for code that reads it there.
        ScoreManager.thisLevelNumber = thisLevelNumber;
        levelStartTime = DateTime.Now;
        // The spawn code reads allCars[0] from this container, so a spawning level needs an
        // AllCarsContainer holding at least one car.
        carsContainer = FindObjectOfType<AllCarsContainer>();

        if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
        {

            GAHelper.LogEvent("Chapter 1 Start Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);

            // Levels 1 to 10 sit on page 0 of the chapter's level select and all others on page 1.
            // For example, level 14 sets the page to 1.
            if (thisLevelNumber <= 10 && thisLevelNumber >= 1)
            {
                RALVENIXGameConstants.pageStatusChapter1 = 0;
            }
            else
            {
                RALVENIXGameConstants.pageStatusChapter1 = 1;
            }
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            GAHelper.LogEvent("Chapter 2 Start Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
            if (thisLevelNumber <= 10 && thisLevelNumber >= 1)
            {
                RALVENIXGameConstants.pageStatusChapter2 = 0;
            }
            else
            {
                RALVENIXGameConstants.pageStatusChapter2 = 1;
            }
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            GAHelper.LogEvent("Chapter 3 Start Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
            if (thisLevelNumber <= 10 && thisLevelNumber >= 1)
            {
                RALVENIXGameConstants.pageStatusChapter3 = 0;
            }
            else
            {
                RALVENIXGameConstants.pageStatusChapter3 = 1;
            }
        }

        ///Enable compass in the start
        compass = FindObjectOfType<Compass>();
        // Turning the component off and straight back on makes Unity call its OnDisable and
        // OnEnable again, re-running its enable-time setup. The scene must contain a Compass or
        // this line throws.
        compass.enabled = false;
        compass.enabled = true;
        if (isFreeMode)
        {
            // Free mode adds the StarSpawn scene on top of the level without unloading anything.
            Application.LoadLevelAdditive("StarSpawn");
        }

        // The camera is started here only in chapter 1, and only when no LoadingScene object is
        // present.
        if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING && FindObjectOfType<LoadingScene>() == null)
        {
            Camera.main.GetComponent<CarCameras>().StartCam();
        }

        timeOver = false;
        // Multi-parking levels spawn nothing here; their cars are bound later through SwitchCar or
        // chagecarfortimetrial.
        if (!multiParkingLevel)
        {

            // Mirrors the saved car index. The prefab that is spawned is chosen by the CurrentCar
            // name, not by this number.
            carNumber = PlayerPrefs.GetInt("Car", 0);

            // PlayerPrefs.GetString returns an empty string for a missing key, so an empty value
            // is the case that matters. It falls back to the FireTruck prefab.
            if (PlayerPrefs.GetString("CurrentCar") == null || PlayerPrefs.GetString("CurrentCar") == string.Empty)
            {
                PlayerPrefs.SetString("CurrentCar", "FireTruck");
            }
            // Special ops levels force the vehicle type listed for the level, overwriting the
            // saved choice in PlayerPrefs. The list is read at thisLevelNumber - 1, so level 1
            // reads entry 0. If no type matches, the saved name stays.
            if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
            {
                if (LevelDataManager.instance.specialOpsLevelsVehicles[thisLevelNumber - 1] == RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK)
                {
                    PlayerPrefs.SetString("CurrentCar", "FireTruck");


                }
                if (LevelDataManager.instance.specialOpsLevelsVehicles[thisLevelNumber - 1] == RALVENIXGameConstants.AllVehicleTypes.AMBULANCE)
                {

                    PlayerPrefs.SetString("CurrentCar", "Ambulance");

                }
                if (LevelDataManager.instance.specialOpsLevelsVehicles[thisLevelNumber - 1] == RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR)
                {
                    PlayerPrefs.SetString("CurrentCar", "Dodge_Charger_Police");


                }
                if (LevelDataManager.instance.specialOpsLevelsVehicles[thisLevelNumber - 1] == RALVENIXGameConstants.AllVehicleTypes.SWAT)
                {

                    PlayerPrefs.SetString("CurrentCar", "GazTiger");


                }


                // The camera is refreshed only after the saved car name may have changed.
                Camera.main.GetComponent<CarCameras>().RefreshVehicle();
            }

            print("Current Car " + PlayerPrefs.GetString("CurrentCar"));

            // The saved name must match a prefab under Resources/CarsPrefab, since Resources.Load
            // returns null otherwise and the cast result cannot be instantiated. The car is
            // spawned at the first container car's position and rotation.
            GameObject carObject = (GameObject)Instantiate(Resources.Load("CarsPrefab/" + PlayerPrefs.GetString("CurrentCar")), carsContainer.allCars[0].transform.position,
                  carsContainer.allCars[0].transform.rotation);
            carObject.transform.parent = carsContainer.gameObject.transform;
            // Lifted 0.55 units above the spawn point before it is activated.
            carObject.transform.position = new Vector3(carObject.transform.position.x, carObject.transform.position.y + 0.55f, carObject.transform.position.z);
            carObject.SetActive(true);

            // These three references are what Update steers and what the end states use. SwitchCar
            // and chagecarfortimetrial replace them later.
            myCar = carObject.GetComponent<VehicleControl>();
            myCarRigidbody = myCar.GetComponent<Rigidbody>();
            curCar = carObject.GetComponent<Cars>();
        }

        // The Rain object is parented to the car so it follows the player. This needs an object
        // named Rain and a bound car.
        if (isRaining)
        {
            GameObject.Find("Rain").transform.parent = myCar.transform;
        }

        // Health comes from the car's Cars component when a car is bound; otherwise the Awake
        // value of 4 stays.
        if (myCar != null)
        {
            maxDamage = myCar.GetComponent<Cars>().health;
        }
        print("Max damage " + maxDamage);

        // Scene objects are looked up by exact name. The traffic lights fall back to the name
        // "trafficlights (1)".
        GameObject trafficCars = GameObject.Find("TrafficCarsContainer");
        GameObject traffic = GameObject.Find("trafficlights");
        GameObject cam = GameObject.Find("Camera");
        GameObject itsmanager = GameObject.Find("iTSManager");

        if (traffic == null)
        {
            traffic = GameObject.Find("trafficlights (1)");
        }

        // A new runtime scene named traffic is created, and the traffic car container is moved
        // into it, out of the level scene.
        if (trafficCars != null)
        {
            Scene trafficScene = SceneManager.CreateScene("traffic");
            SceneManager.MoveGameObjectToScene(trafficCars, trafficScene);
        }
        print(maxDamage + " health");

        // Cached once so later code reads a fixed value for this level.
        comboPurchased = GameConstants.ComboPurchased;
        // Health is reset again here, after the car override, so play starts at full health for
        // the bound car.
        currentDamage = maxDamage;
        levelEnd = false;
        // Time scale is forced back to 1 so the level never starts frozen or slowed.
        Time.timeScale = 1;
        if (arrow != null)
        {

            // The arrow starts five units above the first spot.
            arrow.position = new Vector3(allParkings[0].transform.position.x, allParkings[0].transform.position.y + 5,
            allParkings[0].transform.position.z);
        }
        GAHelper.LogEvent("Start Screen", "Tapped");
        if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
        {
            GAHelper.LogEvent("Start Screen - TG", "Tapped");
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            GAHelper.LogEvent("Start Screen - MI", "Tapped");
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            GAHelper.LogEvent("Start Screen - SO", "Tapped");
        }
        #region Old_Banner
        // Persistent count of level starts, incremented on every Start.
        int playcount = PlayerPrefs.GetInt("playcount", 0);
        PlayerPrefs.SetInt("playcount", playcount + 1);

        Dictionary<string, string> level = new Dictionary<string, string>();
        int tempCarNumber = PlayerPrefs.GetInt("Car");
        currentCarNumber = PlayerPrefs.GetInt("Car");

        if (myCar != null)
        {
            level.Add("Vehicle ", myCar.GetComponent<Cars>().carName);
        }
        #endregion

        // A leftover additive Pause scene is unloaded and time is resumed so the new level starts
        // unpaused.
        if (GetLoadedSceneByName("Pause"))
        {
            SceneManager.UnloadScene("Pause");
            Time.timeScale = 1;
        }

        // Per-level counters cleared: the star count and the flag for being hit by AI traffic.
        starsCount = 0;
        gotHitwithAi = false;
        // Background music is enabled two seconds after Start through StartAudio.
        Invoke("StartAudio", 2);

        if (UIManager.ui != null)
        {
            // The steering component is taken from the UI when one exists. Update looks it up
            // again lazily if this leaves it null.
            steer = UIManager.ui.steering;
        }
        currentParkingspot = allParkings[0].gameObject;

        // Accuracy tests start with one health left, which a chapter 1 win maps to one star.
        if (isAccuracyTest)
        {
            currentDamage = 1;
        }

        // Static damage counters cleared. The lose path joins them into the reason-to-lose text.
        GameConstants.citydamage = 0;
        GameConstants.signaldemage = 0;
        GameConstants.gameplayCount++;

        // The Map object is looked up by name, stored and hidden at the start.
        if (GameObject.Find("Map") != null)
        {
            map = GameObject.Find("Map");
            map.SetActive(false);
        }


        // Milestone events fire only when the persistent counter equals 10, 20, 30, 40, 50, 60 or
        // exactly 61. The "61+" event therefore fires once, on the 61st play.
        RALVENIXGameConstants.GamePlayCounter++;

        if (RALVENIXGameConstants.GamePlayCounter == 10)
        {
            GAHelper.LogRichEvent("GPlays - 10");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "10", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 20)
        {
            GAHelper.LogRichEvent("GPlays - 20");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "20", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 30)
        {
            GAHelper.LogRichEvent("GPlays - 30");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "30", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 40)
        {
            GAHelper.LogRichEvent("GPlays - 40");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "40", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 50)
        {
            GAHelper.LogRichEvent("GPlays - 50");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "50", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 60)
        {
            GAHelper.LogRichEvent("GPlays - 60");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "60", 1);
        }
        else if (RALVENIXGameConstants.GamePlayCounter == 61)
        {
            GAHelper.LogRichEvent("GPlays - 61+");
            GAHelper.LogEvent("Gameplays", RALVENIXGameConstants.advertising_ID, "61+", 1);
        }


        GAHelper.LogRichEvent("Start screen");

        // Cleared so that a loss, or a chapter 1 win with no health left, reports zero stars.
        RALVENIXGameConstants.currentStarCount = 0;



        // Reads the level's three elapsed-second thresholds from arrays stored with PlayerPrefsX.
        // Each array must hold an entry at thisLevelNumber - 1; for example, level 7 reads entry
        // 6.
        if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            int index = 0;
            int[] star1 = PlayerPrefsX.GetIntArray("special_ops_star_1");
            int[] star2 = PlayerPrefsX.GetIntArray("special_ops_star_2");
            int[] star3 = PlayerPrefsX.GetIntArray("special_ops_star_3");
            int[] bonus = PlayerPrefsX.GetIntArray("special_ops_bonus");
            int[] timeInSec1 = PlayerPrefsX.GetIntArray("special_ops_time_1");
            int[] timeInSec2 = PlayerPrefsX.GetIntArray("special_ops_time_2");
            int[] timeInSec3 = PlayerPrefsX.GetIntArray("special_ops_time_3");

            specOpsTimer3 = timeInSec3[gameManager.thisLevelNumber - 1];
            specOpsTimer2 = timeInSec2[gameManager.thisLevelNumber - 1];
            specOpsTimer1 = timeInSec1[gameManager.thisLevelNumber - 1];
            print("spec ops timer 3 ================================================= " + specOpsTimer3);
            print("spec ops timer 2 ================================================= " + specOpsTimer2);
            print("spec ops timer 1 ================================================= " + specOpsTimer1);
            print(RALVENIXGameConstants.SpecialOpsDynamicLevelDataURL);
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            int index = 0;
            int[] star1 = PlayerPrefsX.GetIntArray("challenge_star_1");
            int[] star2 = PlayerPrefsX.GetIntArray("challenge_star_2");
            int[] star3 = PlayerPrefsX.GetIntArray("challenge_star_3");
            int[] bonus = PlayerPrefsX.GetIntArray("challenge_bonus");
            int[] timeInSec1 = PlayerPrefsX.GetIntArray("challenge_time_1");
            int[] timeInSec2 = PlayerPrefsX.GetIntArray("challenge_time_2");
            int[] timeInSec3 = PlayerPrefsX.GetIntArray("challenge_time_3");

            challengeTimer3 = timeInSec3[gameManager.thisLevelNumber - 1];
            challengeTimer2 = timeInSec2[gameManager.thisLevelNumber - 1];
            challengeTimer1 = timeInSec1[gameManager.thisLevelNumber - 1];
            print("mission ops timer 3 ================================================= " + challengeTimer3);
            print("mission ops timer 2 ================================================= " + challengeTimer2);
            print("mission ops timer 1 ================================================= " + challengeTimer1);
            print(RALVENIXGameConstants.ChallengeDynamicLevelDataURL);
        }
    }

    /// <summary>
    /// Called two seconds after Start. It cancels any other pending calls to itself and enables the
    /// AudioSource.
    /// </summary>
    void StartAudio()
    {
        CancelInvoke("StartAudio");
        GetComponent<AudioSource>().enabled = true;
    }

    public bool isAccuracyTest;
    /// <summary>
    /// Advances the level state machine once per frame. Each case either updates play or performs a
    /// one-shot transition. The end states switch to OTHER before loading GameOver so their
    /// bookkeeping runs only once.
    /// </summary>
    void Update()
    {
        switch (currentGameState)
        {
            case AllGameStates.WAITING:
                // Any touch or a left click on this frame starts play.
                if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    currentGameState = AllGameStates.INGAME;
                }
                break;
            case AllGameStates.INGAME:
                // Chapters 2 and 3 lower the displayed star rating as elapsed seconds pass the
                // level thresholds. With thresholds 60 and 90, at 75 seconds only
                // UpdateStarSpecOps(2) runs; past 90 both run, (2) then (1), on every frame.
                if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    if (timeRemaining > specOpsTimer3)
                    {
                        UIManager.ui.UpdateStarSpecOps(2);
                    }
                    if (timeRemaining > specOpsTimer2)
                    {
                        UIManager.ui.UpdateStarSpecOps(1);
                    }
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    if (timeRemaining > challengeTimer3)
                    {
                        UIManager.ui.UpdateStarSpecOps(2);
                    }
                    if (timeRemaining > challengeTimer2)
                    {
                        UIManager.ui.UpdateStarSpecOps(1);
                    }
                }

                // Tilt steering squares the sideways reading while keeping its sign, so small
                // tilts barely steer. With sensitivity s, x = 0.5 gives 0.25 × s × 2 = 0.5s, while
                // x = 0.1 gives only 0.02s.
                if (currentDriveLocal == allDrivesLocal.ACCELEROMETER)
                {
                    if (myCar != null)
                    {
                        myCar.CarSteer(
                            (Input.acceleration.x *
                            (Mathf.Abs(Input.acceleration.x)) *
                            RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity]) * 2);
                    }

                    if (curCar != null)
                    {
                        // The visual wheel turns 200 degrees per unit of steer, opposite in sign
                        // to steer.
                        curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, -myCar.steer * 200f);

                    }
                }
                else if (currentDriveLocal == allDrivesLocal.BUTTONS)
                {
                    if (myCar != null)
                    {
                        // Sensitivity indices above 4 are clamped to 4 before indexing the
                        // sensitivity table in button mode.
                        int sensitivityIndex = 0;
                        if (RALVENIXGameConstants.tiltSensitivity >= 4)
                        {
                            sensitivityIndex = 4;
                        }
                        else
                        {
                            sensitivityIndex = RALVENIXGameConstants.tiltSensitivity;
                        }

                        // Lerp from 0 to buttonSensitivity × 10 with t = 2 × deltaTime scales the
                        // button value by frame time. At 50 fps t is 0.04, so buttonSensitivity 1
                        // gives 0.4 before the table multiplier. Lerp clamps t, so frames of half
                        // a second or more use the full value.
                        myCar.CarSteer(Mathf.Lerp(0, (buttonSensitivity * 10), 2 * Time.deltaTime) * RALVENIXGameConstants.sensitivity[sensitivityIndex]);

                        curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, -(myCar.steer) * 200f);

                        // Once steer × 200 passes 180 or -180, the wheel's z angle is set to a
                        // fixed 200 or -200 instead.
                        if (myCar.steer * 200f > 180f)
                        {
                            curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, 200f);
                        }
                        if (myCar.steer * 200f < -180f)
                        {
                            curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, -200f);
                        }
                    }

                }
                else
                {
                    // The wheel's Steering component is found lazily, so wheel mode works even if
                    // Start found no UI steering.
                    if (steer == null && UIManager.ui != null)
                    {
                        steer = UIManager.ui.steeringWheel.GetComponent<Steering>();
                    }
                    if (myCar != null && steer != null)
                    {
                        // Wheel mode multiplies the UI wheel's angle by the sensitivity entry at
                        // the raw tiltSensitivity index.
                        myCar.CarSteer(steer.GetAngle() * RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity]);
                    }
                }

                if (myCarRigidbody != null)
                {
                    // Drag is zeroed on every playing frame, which undoes the heavy drag applied
                    // when the revive panel stopped the car.
                    myCarRigidbody.drag = 0;
                    myCarRigidbody.angularDrag = 0;
                }



                // In the macOS editor, Left Shift forces an immediate win using the same flags
                // Parked sets on a real win.
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    if (Input.GetKeyDown(KeyCode.LeftShift))
                    {
                        UIManager.ui.HideGoodText();
                        GameData.levelWon = true;

                        currentGameState = AllGameStates.GAMEWIN;
                        levelEnd = true;
                    }
                }


                if (UIManager.ui != null && myCar != null)
                {
                    // Convert.ToInt16 rounds the speed to a whole number for the HUD.
                    UIManager.ui.UpdateSpeed(Convert.ToInt16(myCar.speed));
                }

                // Whole seconds since load minus the start offset. For example, 80.4 s with an
                // offset of 5 gives 75, and in a 120-second time trial that becomes 45 left.
                timeRemaining = (int)Time.timeSinceLevelLoad - timeToStartGame;
                if (isTimetrial)
                {
                    timeRemaining = maxTimeInSeconds - timeRemaining;
                }

                if (UIManager.ui != null)
                {
                    if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS || RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                    {
                        // Formats timeRemaining as HH:MM:SS, appends the fractional part of the
                        // level clock as centiseconds, and then drops the hours. timeRemaining 75
                        // at level time 80.437 builds 00:01:15:43 and shows 01:15:43. The
                        // centiseconds are not zero-padded, so a fraction of 0.05 shows as 5.
                        TimeSpan t = TimeSpan.FromSeconds(timeRemaining);
                        double timeSinceLaunch = Time.timeSinceLevelLoad;
                        var milliseconds = timeSinceLaunch - Math.Truncate(timeSinceLaunch);
                        milliseconds = (int)(milliseconds * 100);
                        string answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                         t.Hours,
                         t.Minutes,
                         t.Seconds);
                        string timeText = answer + ":" + milliseconds;
                        string[] timeParts = timeText.Split(':');
                        UIManager.ui.timer.text = timeParts[1] + ":" + timeParts[2] + ":" + timeParts[3];
                    }
                }

                // Reaching the slowest threshold in chapters 2 and 3 ends the run as a time-out.
                // Setting timeOver makes GAMELOSE skip its revive offer.
                if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    if (timeRemaining >= challengeTimer1)
                    {
                        timeOver = true;
                        RALVENIXGameConstants.levelOverByTimeOver = true;
                        currentGameState = AllGameStates.GAMELOSE;
                    }
                }
                if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    if (timeRemaining >= specOpsTimer1)
                    {
                        timeOver = true;
                        RALVENIXGameConstants.levelOverByTimeOver = true;
                        currentGameState = AllGameStates.GAMELOSE;
                    }
                }

                // In a time trial, a countdown at zero offers one revive. This needs a network
                // connection, no earlier revive and a ready rewarded video; otherwise the state
                // stays INGAME.
                if (timeRemaining <= 0 && isTimetrial && Application.internetReachability != NetworkReachability.NotReachable && !revived)
                {
                    if (IronSource.Agent.isRewardedVideoAvailable())
                    {
                        print("should show revive screen");
                        Time.timeScale = 1;
                        revived = true;
                        // While the panel is up, the car is stopped dead and held with very high
                        // drag, and both pedals are released.
                        if (myCarRigidbody != null)
                        {
                            myCarRigidbody.velocity = Vector3.zero;
                            myCarRigidbody.angularVelocity = Vector3.zero;
                            myCarRigidbody.drag = 250;
                            myCarRigidbody.angularDrag = 200;
                            UIManager.ui.Accelerator(0);
                            UIManager.ui.Brake(0);
                        }
                        reviveStartTimer = Time.timeSinceLevelLoad;
                        UIManager.ui.ShowRevivePanel(true);
                        currentGameState = AllGameStates.REVIVE;
                        UIManager.ui.HideNotificationPanel();
                    }

                }

                break;
            case AllGameStates.GAMELOSE:
                // Loss handling runs in two passes. Without a time-out it opens the revive panel
                // and switches to REVIVE. The pass after a time-out or an expired revive records
                // the loss and loads GameOver.
                RALVENIXGameConstants.Level_win_lose = false;
                oldCoinsBalance = ScoreManager.GetCoinBalance();
                print("Current Damage ------------------------------------ " + currentDamage);
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    // A loss after a revive logs an extra chapter-specific Revive event.
                    // Revive-cost events are logged on each pass through this case.
                    if (revived)
                    {
                        GAHelper.LogEvent("Chapter 1 Lose Level " + thisLevelNumber, "Revive", string.Empty, 1);
                    }

                    LogGAReviveCoins("1", false);
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    if (revived)
                    {
                        GAHelper.LogEvent("Chapter 2 Lose Level " + thisLevelNumber, "Revive", string.Empty, 1);
                    }

                    LogGAReviveCoins("2", false);
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    if (revived)
                    {
                        GAHelper.LogEvent("Chapter 3 Lose Level " + thisLevelNumber, "Revive", string.Empty, 1);
                    }

                    LogGAReviveCoins("3", false);
                }
                // Stops the car the same way as the time-trial revive and passes the revive screen
                // whether a rewarded video is ready.
                if (!timeOver)
                {
                    print("should show revive screen");
                    Time.timeScale = 1;
                    if (myCarRigidbody != null)
                    {
                        myCarRigidbody.velocity = Vector3.zero;
                        myCarRigidbody.angularVelocity = Vector3.zero;
                        myCarRigidbody.drag = 250;
                        myCarRigidbody.angularDrag = 200;
                        UIManager.ui.Accelerator(0);
                        UIManager.ui.Brake(0);
                    }
                    UIManager.ui.UpdateReviveScreen(IronSource.Agent.isRewardedVideoAvailable());

                    reviveStartTimer = Time.timeSinceLevelLoad;
                    UIManager.ui.ShowRevivePanel(true);
                    currentGameState = AllGameStates.REVIVE;
                    UIManager.ui.HideNotificationPanel();
                    break;
                }

                // Final loss: the revive panel is hidden and the level is closed.
                UIManager.ui.ShowRevivePanel(false);
                if (isFreeMode)
                {
                    // Free-drive properties: whole seconds played and the collected-star bucket
                    // from GetCollectedStarsRange.
                    Dictionary<string, string> freeDriveProperties = new Dictionary<string, string>();
                    freeDriveProperties.Add("Properties", Convert.ToInt32(Time.timeSinceLevelLoad).ToString());
                    freeDriveProperties.Add("Total Stars - Levels", GetCollectedStarsRange(starCollectedInFreeDrive));
                }
                levelEnd = true;
                myCar.GetComponent<AudioSource>().enabled = false;
                UIManager.ui.HideOnScreenUI();

                UIManager.ui.HideNotificationPanel();
                RALVENIXGameConstants.Level_win_lose = false;
                // The star display is zeroed, and Level_win_lose false marks the result as a loss.
                UIManager.ui.UpdateStars(0);


                if (GameObject.Find("Rate us Button") != null)
                {
                    GameObject.Find("Rate us Button").SetActive(false);
                }
                // The lose count and the driven distance are updated before the scene change.
                Profile.LoseCount++;

                myCar.UpdateDistance();
                Dictionary<string, string> loseLevel = new Dictionary<string, string>();
                loseLevel.Add("Vehicle ", FindObjectOfType<Cars>().carName);

                // Remaining health of 2, 1 or 0 is reported as the first, second or third crash;
                // other values add no entry.
                if (currentDamage == 2)
                {
                    loseLevel.Add("Trainer pop up", "Be Careful(1st Crash)");
                }
                else if (currentDamage == 1)
                {
                    loseLevel.Add("Trainer pop up", "Warning (2nd Crash)");
                }
                else if (currentDamage == 0)
                {
                    loseLevel.Add("Trainer pop up", "(3rd Crash)");
                }


                // For city, snow, rain, road-sign and free-drive modes, the reason is the two
                // static damage counters joined with "+", for example "2+1". Otherwise a timed
                // level at zero reports out of time, and anything else reports damage.
                if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow
                    || GameConstants.constants.currentMode == GameConstants.Modes.Rain
                    || isFreeMode || GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                {
                    loseLevel.Add("Reason to lose ", GameConstants.signaldemage + "+" + GameConstants.citydamage);
                }
                else if (timeRemaining <= 0 && hasTimer)
                {
                    loseLevel.Add("Reason to lose ", "Out of time");
                }
                else
                {
                    loseLevel.Add("Reason to lose ", "Damage");
                }

                // camCounter 0 and 3 both report third person, 1 dash, 2 bonnet and 4 reverse;
                // other values add nothing.
                if (GameConstants.camCounter == 1)
                {
                    loseLevel.Add("Camera view ", "Dash view");
                }
                else if (GameConstants.camCounter == 2)
                {
                    loseLevel.Add("Camera view ", "Bonnet view");
                }
                else if (GameConstants.camCounter == 3)
                {
                    loseLevel.Add("Camera view ", "Third person view");
                }
                else if (GameConstants.camCounter == 4)
                {
                    loseLevel.Add("Camera view ", "Reverse view");
                }
                else if (GameConstants.camCounter == 0)
                {
                    loseLevel.Add("Camera view ", "Third person view");
                }

                // Switching to OTHER before LoadScene keeps this block from running again on the
                // next frame.
                currentGameState = AllGameStates.OTHER;
                SceneManager.LoadScene("GameOver");
                break;
            // Win handling, all in one frame. It marks training and achievements, computes stars
            // and coins for the chapter, saves the best star count, unlocks the next level, logs
            // analytics and loads GameOver.
            case AllGameStates.GAMEWIN:

                if (UIManager.ui.map != null)
                {
                    UIManager.ui.map.SetActive(false);
                }
                // Taken before any coins are paid, so it is the pre-win balance.
                oldCoinsBalance = ScoreManager.GetCoinBalance();

                // In chapter 1, levels 5, 10, 15 and 20 each set one ScoreManager
                // training-complete flag.
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    if (thisLevelNumber == 5)
                    {
                        ScoreManager.firetruckTrainingCompleted = true;
                    }
                    if (thisLevelNumber == 10)
                    {
                        ScoreManager.ambulanceTrainingCompleted = true;
                    }
                    if (thisLevelNumber == 15)
                    {
                        ScoreManager.policeTrainingCompleted = true;
                    }
                    if (thisLevelNumber == 20)
                    {
                        ScoreManager.swatTrainingCompleted = true;
                    }

                }

                // Achievements unlock on chapter 1 levels 5, 10, 15 and 20, and on level 20 of
                // chapters 2 and 3.
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    ///Achievements
                    if (thisLevelNumber == 5)
                    {
                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Fire_Fighter);

                    }
                    if (thisLevelNumber == 10)
                    {
                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Call_Me_Paramedic);
                    }
                    if (thisLevelNumber == 15)
                    {
                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Freeze);
                    }
                    if (thisLevelNumber == 20)
                    {
                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Swat_It_Out);
                    }
                }
                if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    if (thisLevelNumber == 20)
                    {
                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Mission_Impossible);

                    }
                }
                if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    if (thisLevelNumber == 20)
                    {

                        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Operation_Specialist);
                    }
                }

                // Marked as a win and the pedestrian flag cleared before scoring starts.
                RALVENIXGameConstants.Level_win_lose = true;
                RALVENIXGameConstants.gameOverByPedestrian = false;

                Debug.Log("currentDamage " + currentDamage);


                Debug.Log("coin Balance: " + ScoreManager.GetCoinBalance());



                // Chapter 1 stars follow remaining health: above 2 gives 3, exactly 2 gives 2 and
                // 1 gives 1. Zero or less leaves the 0 set in Start.
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {

                    //chapter 1 star count
                    if (currentDamage > 2)
                    {
                        RALVENIXGameConstants.currentStarCount = 3;
                    }
                    else if (currentDamage == 2)
                    {
                        RALVENIXGameConstants.currentStarCount = 2;
                    }
                    else if (currentDamage == 1)
                    {
                        RALVENIXGameConstants.currentStarCount = 1;
                    }
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    // Chapter 2 stars follow elapsed time. At or under timer 3 gives 3, up to
                    // timer 2 gives 2, and anything slower gives 1. With thresholds 60 and 90,
                    // finishing at 75 gives 2.
                    if (timeRemaining <= challengeTimer3)
                    {
                        RALVENIXGameConstants.currentStarCount = 3;
                    }
                    else if (timeRemaining > challengeTimer3 && timeRemaining <= challengeTimer2)
                    {
                        RALVENIXGameConstants.currentStarCount = 2;
                    }
                    else
                    {
                        RALVENIXGameConstants.currentStarCount = 1;
                    }
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    // Chapter 3 uses the same time tiers with the special ops thresholds.
                    if (timeRemaining <= specOpsTimer3)
                    {
                        RALVENIXGameConstants.currentStarCount = 3;
                    }
                    else if (timeRemaining > specOpsTimer3 && timeRemaining <= specOpsTimer2)
                    {
                        RALVENIXGameConstants.currentStarCount = 2;
                    }
                    else
                    {
                        RALVENIXGameConstants.currentStarCount = 1;
                    }

                }

                // Previous best for this level, read from the chapter-specific key; it is 0 if the
                // level was never completed.
                int oldStarCount = 0;

                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, 0);

                    // Winning level 10 moves the chapter's level select to page 1.
                    if (thisLevelNumber == 10)
                    {
                        RALVENIXGameConstants.pageStatusChapter1 = 1;
                    }

                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_2_" + gameManager.thisLevelNumber, 0);
                    if (thisLevelNumber == 10)
                    {
                        RALVENIXGameConstants.pageStatusChapter2 = 1;
                    }
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_3_" + gameManager.thisLevelNumber, 0);
                    if (thisLevelNumber == 10)
                    {
                        RALVENIXGameConstants.pageStatusChapter3 = 1;
                    }
                }

                print("oldStarCount: " + oldStarCount);

                print("currentStarCount " + RALVENIXGameConstants.currentStarCount);


                // Payout rule, the same in all chapters. A finish of N stars always earns N times
                // the level bonus, plus the reward for each star from the old best + 1 up to N.
                // Example: N = 3, old best 1, star2 = 20, star3 = 30, bonus = 5 gives 50 reward +
                // 15 bonus = 65 coins. When the old best is N or more, only the bonus is paid and
                // isLevelRewarded is false.
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    int tempCoins = 0;

                    int[] cityDrivingStar1 = PlayerPrefsX.GetIntArray("city_driving_star_1");
                    int[] cityDrivingStar2 = PlayerPrefsX.GetIntArray("city_driving_star_2");
                    int[] cityDrivingStar3 = PlayerPrefsX.GetIntArray("city_driving_star_3");
                    int[] cityDrivingBonus = PlayerPrefsX.GetIntArray("city_driving_bonus");


                    // Health above 2 is the three-star branch. Health of 0 or less matches no
                    // branch here, so no coins are paid.
                    if (currentDamage > 2)
                    {
                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            // Already three stars: only 3 × bonus is paid, and no star reward.
                            tempCoins = 3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            // The balance is written through P31Prefs as ScoreManager's current
                            // balance plus this payout, and the same amount is added to the
                            // running total.
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            // Old best 2: only the third star's reward is new, plus 3 × bonus.
                            tempCoins = cityDrivingStar3[gameManager.thisLevelNumber - 1] + (3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = cityDrivingStar2[gameManager.thisLevelNumber - 1] +
                                (cityDrivingStar3[gameManager.thisLevelNumber - 1]) +
                                (3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar3[gameManager.thisLevelNumber - 1] + cityDrivingStar2[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            // First completion at three stars: all three star rewards are paid
                            // plus 3 × bonus.
                            tempCoins = cityDrivingStar1[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar2[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar3[gameManager.thisLevelNumber - 1] +
                                (3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar1[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar2[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 2)
                    {
                        // Two-star finish: a previous best of 2 or 3 earns only 2 × bonus.
                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = 2 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            // Old best 1: the second star's reward plus 2 × bonus.
                            tempCoins = cityDrivingStar2[gameManager.thisLevelNumber - 1] + (2 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar2[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = cityDrivingStar2[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar1[gameManager.thisLevelNumber - 1] +
                                (2 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar2[gameManager.thisLevelNumber - 1] +
                                cityDrivingStar1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 1)
                    {
                        // One-star finish: any previous star earns only the single bonus. A first
                        // completion adds the first star's reward.
                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = cityDrivingBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = cityDrivingStar1[gameManager.thisLevelNumber - 1] + (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = (cityDrivingBonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = cityDrivingStar1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }

                    // Saving only when the new count is at least the old one keeps the best
                    // result; an equal count rewrites the same value.
                    if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                    {
                        ///this is done to reset the star count for the previous failed levels
                        P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                    }

                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    //chapter 2 star count

                    int tempCoins = 0;

                    // Thresholds are read again from the stored arrays. They match the
                    // challengeTimer fields, which come from the same arrays and index.
                    int index = 0;
                    int[] star1 = PlayerPrefsX.GetIntArray("challenge_star_1");
                    int[] star2 = PlayerPrefsX.GetIntArray("challenge_star_2");
                    int[] star3 = PlayerPrefsX.GetIntArray("challenge_star_3");
                    int[] bonus = PlayerPrefsX.GetIntArray("challenge_bonus");
                    int[] timeInSec1 = PlayerPrefsX.GetIntArray("challenge_time_1");
                    int[] timeInSec2 = PlayerPrefsX.GetIntArray("challenge_time_2");
                    int[] timeInSec3 = PlayerPrefsX.GetIntArray("challenge_time_3");

                    // Re-derives a 3/2/1 tier from elapsed time into currentDamage so the payout
                    // branches read like chapter 1's. The tier equals the star count set above.
                    if (timeRemaining <= timeInSec3[gameManager.thisLevelNumber - 1])
                    {
                        currentDamage = 3;
                    }
                    else if (timeRemaining > timeInSec3[gameManager.thisLevelNumber - 1] && timeRemaining <= timeInSec2[gameManager.thisLevelNumber - 1])
                    {
                        currentDamage = 2;
                    }
                    else
                    {
                        currentDamage = 1;
                    }

                    if (currentDamage > 2)
                    {
                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star3[gameManager.thisLevelNumber - 1] + (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] +
                                (star3[gameManager.thisLevelNumber - 1]) +
                                (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1] + star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star1[gameManager.thisLevelNumber - 1] +
                                star2[gameManager.thisLevelNumber - 1] +
                                star3[gameManager.thisLevelNumber - 1] +
                                (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star1[gameManager.thisLevelNumber - 1] +
                                star2[gameManager.thisLevelNumber - 1] +
                                star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 2)
                    {

                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] + (2 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] +
                                star1[gameManager.thisLevelNumber - 1] +
                                (2 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1] + star1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 1)
                    {
                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = bonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star1[gameManager.thisLevelNumber - 1] + (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = bonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = star1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }

                    // Keeps the best chapter 2 star count under the Level_2_ key.
                    if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                    {
                        ///this is done to reset the star count for the previous failed levels
                        P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_2_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                    }

                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    //chapter 3 star count

                    int tempCoins = 0;

                    int index = 0;
                    int[] star1 = PlayerPrefsX.GetIntArray("special_ops_star_1");
                    int[] star2 = PlayerPrefsX.GetIntArray("special_ops_star_2");
                    int[] star3 = PlayerPrefsX.GetIntArray("special_ops_star_3");
                    int[] bonus = PlayerPrefsX.GetIntArray("special_ops_bonus");
                    int[] timeInSec1 = PlayerPrefsX.GetIntArray("special_ops_time_1");
                    int[] timeInSec2 = PlayerPrefsX.GetIntArray("special_ops_time_2");
                    int[] timeInSec3 = PlayerPrefsX.GetIntArray("special_ops_time_3");

                    // Same tiering as chapter 2, with the special ops thresholds.
                    if (timeRemaining <= timeInSec3[gameManager.thisLevelNumber - 1])
                    {
                        currentDamage = 3;
                    }
                    else if (timeRemaining > timeInSec3[gameManager.thisLevelNumber - 1] && timeRemaining <= timeInSec2[gameManager.thisLevelNumber - 1])
                    {
                        currentDamage = 2;
                    }
                    else
                    {
                        currentDamage = 1;
                    }
                    // Here the tier is also copied into the shared star count.
                    RALVENIXGameConstants.currentStarCount = currentDamage;
                    if (currentDamage > 2)
                    {
                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star3[gameManager.thisLevelNumber - 1] + (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] +
                                (star3[gameManager.thisLevelNumber - 1]) +
                                (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1] + star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star1[gameManager.thisLevelNumber - 1] +
                                star2[gameManager.thisLevelNumber - 1] +
                                star3[gameManager.thisLevelNumber - 1] +
                                (3 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star1[gameManager.thisLevelNumber - 1] +
                                star2[gameManager.thisLevelNumber - 1] +
                                star3[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 2)
                    {
                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] + (2 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star2[gameManager.thisLevelNumber - 1] +
                                star1[gameManager.thisLevelNumber - 1] +
                                (2 * (bonus[gameManager.thisLevelNumber - 1]));
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.rewardedCoinsEarned = star2[gameManager.thisLevelNumber - 1] + star1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }
                    else if (currentDamage == 1)
                    {
                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            tempCoins = bonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = tempCoins;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            tempCoins = star1[gameManager.thisLevelNumber - 1] + (bonus[gameManager.thisLevelNumber - 1]);
                            RALVENIXGameConstants.bonusCoinsEarned = bonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = star1[gameManager.thisLevelNumber - 1];
                            print("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            print("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + tempCoins);
                            RALVENIXGameConstants.TotalCreditsEarned += tempCoins;
                        }
                    }

                    // Keeps the best chapter 3 star count under the Level_3_ key.
                    if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                    {
                        ///this is done to reset the star count for the previous failed levels
                        P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_3_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                    }

                }

                // Tells the UI the level was won.
                UIManager.ui.bGameWon = true;
                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    // Unlocks the next level by writing its unlock key and saving the chapter
                    // progress string. GarageDriveManager holds every chapter's levels in one list
                    // of 20 per chapter, so chapter 1 uses thisLevelNumber - 1.
                    PlayerPrefs.SetString("ChapterLevelStatus", "city_driving_" + gameManager.nextLevelNumber);
                    PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + gameManager.nextLevelNumber, 1);
                    GarageDriveManager.instance.levels[gameManager.thisLevelNumber - 1].isLevelCompleted = true;
                    RALVENIXGameConstants.LastUnlockedLevel = "Chapter 1 : " + nextLevelNumber;
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    PlayerPrefs.SetString("ChapterLevelStatus", "challenge_" + gameManager.nextLevelNumber);
                    PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_" + gameManager.nextLevelNumber, 1);
                    // Chapter 2 starts at list index 20; for example, level 3 marks index 22
                    // complete.
                    GarageDriveManager.instance.levels[20 + gameManager.thisLevelNumber - 1].isLevelCompleted = true;
                    RALVENIXGameConstants.LastUnlockedLevel = "Chapter 2 : " + nextLevelNumber;
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    PlayerPrefs.SetString("ChapterLevelStatus", "specialops_" + gameManager.nextLevelNumber);
                    PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_3_" + gameManager.nextLevelNumber, 1);
                    // Chapter 3 starts at list index 40; for example, level 5 marks index 44
                    // complete.
                    GarageDriveManager.instance.levels[40 + gameManager.thisLevelNumber - 1].isLevelCompleted = true;
                    RALVENIXGameConstants.LastUnlockedLevel = "Chapter 3 : " + nextLevelNumber;
                }
                // Flushes PlayerPrefs to disk after the unlock and progress keys are written.
                SaveUnlockedCars();
                UIManager.ui.HideNotificationPanel();
                Dictionary<string, string> level = new Dictionary<string, string>();
                level.Add("Vehicle ", FindObjectOfType<Cars>().carName);

                // The win camera mapping also checks CarCameras.isBackCam. Counter 0 reports third
                // person or reverse by that flag; 3 and 4 are reported only when the flag agrees,
                // and other combinations add nothing.
                if (GameConstants.camCounter == 1)
                {
                    level.Add("Camera view ", "Dash view");
                }
                else if (GameConstants.camCounter == 2)
                {
                    level.Add("Camera view ", "Bonnet view");
                }
                else if (GameConstants.camCounter == 3 && Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    level.Add("Camera view ", "Third person view");
                }
                else if (GameConstants.camCounter == 4 && !Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    level.Add("Camera view ", "Reverse view");
                }
                else if (GameConstants.camCounter == 0 && Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    level.Add("Camera view ", "Third person view");
                }
                else if (GameConstants.camCounter == 0 && !Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    level.Add("Camera view ", "Reverse view");
                }

                UIManager.ui.HideOnScreenUI();
                // The win count, driven distance and profile values are updated and logged before
                // the payout total is reported.
                Profile.WinCount++;
                myCar.UpdateDistance();
                Profile.profile.LogAllValues();

                print("total coins earned ------------------------ " + (RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned));

                int totalLevel = thisLevelNumber;

                levelOverTime = DateTime.Now;
                // Wall-clock milliseconds from Start to this win, sent with the timing event.
                long elapsedMilliseconds = (long)(levelOverTime - levelStartTime).TotalMilliseconds;

                if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
                {
                    // Win analytics: the balance after payout, the star count, the coins earned as
                    // bonus plus reward, the revive costs and the elapsed time.
                    GAHelper.LogEvent("Chapter 1 Win Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
                    GAHelper.LogEvent("Chapter 1 Win Level " + thisLevelNumber, "Star", RALVENIXGameConstants.currentStarCount.ToString(), 1);
                    GAHelper.LogEvent("Chapter 1 Win Level " + thisLevelNumber, "Coins earned", (RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned).ToString(), 1);
                    LogGAReviveCoins("1", true);
                    GAHelper.LogTiming("Chapter 1 Win Level " + thisLevelNumber, elapsedMilliseconds, "Time", "1");
                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
                {
                    GAHelper.LogEvent("Chapter 2 Win Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
                    GAHelper.LogEvent("Chapter 2 Win Level " + thisLevelNumber, "Star", RALVENIXGameConstants.currentStarCount.ToString(), 1);
                    GAHelper.LogEvent("Chapter 2 Win Level " + thisLevelNumber, "Coins earned", (RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned).ToString(), 1);
                    LogGAReviveCoins("2", true);
                    GAHelper.LogTiming("Chapter 2 Win Level " + thisLevelNumber, elapsedMilliseconds, "Time", "1");

                }
                else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
                {
                    GAHelper.LogEvent("Chapter 3 Win Level " + thisLevelNumber, "Coin Balance", ScoreManager.GetCoinBalance().ToString(), 1);
                    GAHelper.LogEvent("Chapter 3 Win Level " + thisLevelNumber, "Star", RALVENIXGameConstants.currentStarCount.ToString(), 1);
                    GAHelper.LogEvent("Chapter 3 Win Level " + thisLevelNumber, "Coins earned", (RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned).ToString(), 1);
                    LogGAReviveCoins("3", true);
                    GAHelper.LogTiming("Chapter 3 Win Level " + thisLevelNumber, elapsedMilliseconds, "Time", "1");
                }
                // Switching to OTHER stops this block from running again before GameOver replaces
                // the scene.
                currentGameState = AllGameStates.OTHER;
                RALVENIXGameConstants.Level_win_lose = true;
                SceneManager.LoadScene("GameOver");

                break;

            // While the revive panel is up, drag climbs by 100 per second whenever it is below
            // 250. After five seconds of level time with no other state change, the offer lapses,
            // timeOver is set and GAMELOSE takes the final-loss path.
            case AllGameStates.REVIVE:
                Time.timeScale = 1;
                if (myCarRigidbody.drag < 250)
                {
                    myCarRigidbody.drag += Time.deltaTime * 100;
                    myCarRigidbody.angularDrag += Time.deltaTime * 100;
                }

                Time.timeScale = 1;

                // Measured on Time.timeSinceLevelLoad, so it follows the scaled game clock, which
                // this case keeps at 1.
                if (Time.timeSinceLevelLoad > reviveStartTimer + 5)
                {
                    //revive over
                    timeOver = true;
                    currentGameState = AllGameStates.GAMELOSE;
                }
                break;
            // After the level ends, the car is slowed by drag rising 100 per second until it
            // reaches 250.
            case AllGameStates.OTHER:
                if (myCarRigidbody.drag < 250)
                {
                    if (GameConstants.isAndroidPhone)
                    {
                        // On Android phones, UIManager's Yoyo is moved to x = -615 while the car
                        // is slowing, keeping its y position.
                        UIManager.ui.Yoyo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-615, UIManager.ui.Yoyo.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                    myCarRigidbody.drag += Time.deltaTime * 100;
                    myCarRigidbody.angularDrag += Time.deltaTime * 100;
                }
                break;
        }
    }

    int totalstarsachieved()
    {
        return 0;
    }

    /// <summary>
    /// Increments the persistent achievement counter and returns it as a single-entry property map.
    /// A stored count of 4 is saved as 5 and returned as "Properties:" → "5".
    /// </summary>
    public Dictionary<string, string> achievementcount()
    {
        int count = PlayerPrefs.GetInt("achievementcount");
        PlayerPrefs.SetInt("achievementcount", count + 1);

        Dictionary<string, string> achievementcount = new Dictionary<string, string>();
        achievementcount.Add("Properties:", PlayerPrefs.GetInt("achievementcount").ToString());

        return achievementcount;
    }

    /// <summary>
    /// Buckets a free-drive star count for analytics: 0, then bands of three up to 9, bands of five
    /// up to 40, and "40+" above. For example, 12 gives "10 - 15". Negative counts match no band
    /// and also return "40+".
    /// </summary>
    private string GetCollectedStarsRange(int tempCollectedStars)
    {

        if (tempCollectedStars == 0)
        {
            return "0";
        }
        if (tempCollectedStars >= 1 && tempCollectedStars <= 3)
        {
            return "1 - 3";
        }
        if (tempCollectedStars >= 4 && tempCollectedStars <= 6)
        {
            return "4 - 6";
        }
        if (tempCollectedStars >= 7 && tempCollectedStars <= 9)
        {
            return "7 - 9";
        }
        if (tempCollectedStars >= 10 && tempCollectedStars <= 15)
        {
            return "10 - 15";
        }
        if (tempCollectedStars >= 16 && tempCollectedStars <= 20)
        {
            return "16 - 20";
        }
        if (tempCollectedStars >= 21 && tempCollectedStars <= 25)
        {
            return "21 - 25";
        }
        if (tempCollectedStars >= 26 && tempCollectedStars <= 30)
        {
            return "26 - 30";
        }
        if (tempCollectedStars >= 31 && tempCollectedStars <= 35)
        {
            return "31 - 35";
        }
        if (tempCollectedStars >= 36 && tempCollectedStars <= 40)
        {
            return "36 - 40";
        }

        return "40+";
    }

    /// <summary>
    /// Unity calls this on both pause and resume. Either way the accelerator input is released so
    /// the car does not keep driving.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (UIManager.ui != null)
        {
            UIManager.ui.Accelerator(0);
        }
    }

    /// <summary>
    /// Index of the spot last passed to Parked; TimeTrail.carchanging receives this plus one.
    /// </summary>
    [HideInInspector]
    public int currentParkingNumber;
    /// <summary>
    /// Compass found lazily by Parked and toggled each time the target spot may change.
    /// </summary>
    Compass tempCompass;
    GameObject compassReference;


    // Park number tells which park spot, current number of park
    public void Parked(int parkingNumber, string message, bool isCheckpoint)
    {
        // Handles a report that the car reached spot parkingNumber. Spots complete strictly in
        // order: a spot is marked done (its MainParker disabled) only if it is index 0 or the
        // previous spot is already done, so reaching spot 2 before spot 1 marks nothing.
        currentParkingNumber = parkingNumber;

        if (tempCompass == null)
        {
            tempCompass = FindObjectOfType<Compass>();
        }
        bool missionComplete = true;
        // Reports arriving in any other state, such as during revive or after the level ends, are
        // ignored.
        if (currentGameState == AllGameStates.INGAME)
        {
            // A parking spot counts only when the car is almost stopped, below 0.2 units per
            // second. Checkpoints skip this test and the good-text banner.
            if (myCarRigidbody.velocity.magnitude < .2f && !isCheckpoint)
            {
                if (parkingNumber == 0)
                {
                    allParkings[parkingNumber].enabled = false;
                    UIManager.ui.ShowGoodText();
                }
                else if (allParkings[parkingNumber - 1].enabled == false)
                {
                    allParkings[parkingNumber].enabled = false;
                    UIManager.ui.ShowGoodText();
                }

                // A non-empty message is shown even when the spot was not completed because of
                // order.
                if (message != string.Empty)
                {
                    UIManager.ui.ShowNotificationPanel(message, true);
                }

                // Advances only when a next spot exists, this one is done and the next is not. The
                // arrow moves five units above the next spot, it becomes the active spot, and the
                // finished one is deactivated so only one spot is visible at a time.
                if (parkingNumber < allParkings.Length - 1 && !allParkings[parkingNumber].enabled && allParkings[parkingNumber + 1].enabled)
                {
                    if (arrow != null)
                    {
                        arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x, allParkings[parkingNumber + 1].transform.position.y + 5,
                            allParkings[parkingNumber + 1].transform.position.z);
                    }

                    allParkings[parkingNumber + 1].gameObject.SetActive(true);

                    currentParkingspot = allParkings[parkingNumber + 1].gameObject;

                    // Toggling the compass makes it set itself up again for the new active spot.
                    if (tempCompass != null)
                    {
                        tempCompass.enabled = false;
                        tempCompass.enabled = true;
                    }

                    // In multi-parking levels, TimeTrail is told the index of the next spot so it
                    // can change the car.
                    if (multiParkingLevel)
                    {
                        FindObjectOfType<TimeTrail>().carchanging(currentParkingNumber + 1);
                    }

                    // The next spot may ask for a reverse pointer. Its compass reference is used
                    // if set; otherwise the spot's own transform is the target.
                    compassReference = allParkings[parkingNumber + 1].GetComponent<MainParker>().refrence_for_compass;
                    if (allParkings[parkingNumber + 1].GetComponent<MainParker>().showReversePointer)
                    {
                        if (compassReference != null)
                        {
                            _displayPointer(compassReference.transform);
                        }
                        else
                        {
                            Debug.Log("No tranform object has been found for compass");
                            _displayPointer(allParkings[parkingNumber + 1].gameObject.transform);

                        }
                    }

                    //keeping only one parking spot active at a time
                    if (parkingNumber != allParkings.Length)
                    {
                        allParkings[parkingNumber].gameObject.SetActive(false);
                    }
                }
            }
            else if (isCheckpoint)
            {

                // Checkpoints complete without the speed test. Unlike parking, carchanging runs
                // here whether or not the next spot is advanced, and no reverse pointer is sent.
                if (tempCompass != null)
                {
                    tempCompass.enabled = false;
                    tempCompass.enabled = true;
                }

                if (parkingNumber == 0)
                {
                    allParkings[parkingNumber].enabled = false;

                }
                else if (allParkings[parkingNumber - 1].enabled == false)
                {
                    allParkings[parkingNumber].enabled = false;

                }

                if (multiParkingLevel)
                {
                    FindObjectOfType<TimeTrail>().carchanging(currentParkingNumber + 1);
                }

                if (message != string.Empty)
                {
                    UIManager.ui.ShowNotificationPanel(message, true);
                }

                if (parkingNumber < allParkings.Length - 1 && !allParkings[parkingNumber].enabled && allParkings[parkingNumber + 1].enabled)
                {
                    if (arrow != null)
                    {
                        arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x, allParkings[parkingNumber + 1].transform.position.y + 5,
                            allParkings[parkingNumber + 1].transform.position.z);
                    }

                    allParkings[parkingNumber + 1].gameObject.SetActive(true);

                    currentParkingspot = allParkings[parkingNumber + 1].gameObject;
                    //keeping only one parking spot active at a time
                    if (parkingNumber != allParkings.Length)
                    {
                        allParkings[parkingNumber].gameObject.SetActive(false);
                    }
                }

            }

            // The level is won when every MainParker is disabled; a single spot still enabled
            // keeps it running.
            for (int i = 0; i < allParkings.Length; i++)
            {
                if (allParkings[i].enabled)
                {
                    missionComplete = false;
                }

            }
            if (missionComplete)
            {
                // Health of zero at the moment of winning is restored to maxDamage before the win
                // is scored.
                if (currentDamage == 0)
                {
                    currentDamage = maxDamage;

                }
                // The same three steps as the editor shortcut, so GAMEWIN runs on the next Update.
                UIManager.ui.HideGoodText();
                GameData.levelWon = true;
                currentGameState = AllGameStates.GAMEWIN;
                levelEnd = true;
                //win Level
            }
        }
    }

    [HideInInspector]
    public bool gotHitwithAi;
    public int NoOfcheckpoints;

    /// <summary>
    /// Adds frame time to timer while timerStarted and derives whole seconds left from
    /// maxTimeInSeconds: 120 with a timer of 45.7 gives 120 - 45 = 75. It counts only when called
    /// every frame. Update's INGAME case also assigns timeRemaining every frame.
    /// </summary>
    public void settimer()
    {
        if (timerStarted)
        {
            timer = timer + Time.deltaTime;
        }

        timeRemaining = maxTimeInSeconds - (int)timer;
    }

    [HideInInspector]
    public float timer;
    int starsCount;

    /// <summary>
    /// Forwards to Next.
    /// </summary>
    public void gamecomplete()
    {
        Next();

    }
    /// <summary>
    /// Adds the Loading scene additively; the current level scene stays loaded.
    /// </summary>
    public void Next()
    {
        Application.LoadLevelAdditive("Loading");
    }

    /// <summary>
    /// Coroutine that waits one scaled second and then adds the scene at build index
    /// nextLevelNumber. It runs only when started with StartCoroutine.
    /// </summary>
    IEnumerator StartLevelDelayed1()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevelAdditive(gameManager.nextLevelNumber);
    }

    /// <summary>
    /// Records the reason and loads GameOver in single mode. Unity completes that load later, so
    /// levelEnd is set before the current scene goes away.
    /// </summary>
    public void TimeUp()
    {
        GameData.reasonToLose = "Time Up";
        SceneManager.LoadScene("GameOver");
        levelEnd = true;
    }

    /// <summary>
    /// Sends EnablePointer with the target to the active car. SendMessage requires a receiver by
    /// default and logs an error if no component on that object handles it.
    /// </summary>
    public void _displayPointer(Transform target)
    {
        Debug.Log("it came to display");
        if (!manualSelect)
        {
            myCar.gameObject.SendMessage("EnablePointer", target);
        }
        else
        {
            // In manual selection, carCounter must be a valid index into the container's car list.
            carsContainer.allCars[carCounter].SendMessage("EnablePointer", target);
        }
    }

    /// <summary>
    /// Only flushes PlayerPrefs; the win path writes the progress keys before calling it.
    /// </summary>
    public void SaveUnlockedCars()
    {

        PlayerPrefs.Save();
    }


    /// <summary>
    /// Rebinds the controlled car, its rigidbody and its Cars data to a car passed in by the
    /// caller. Update steers whatever these point to from the next frame.
    /// </summary>
    public void chagecarfortimetrial(GameObject car)
    {
        myCar = car.GetComponent<VehicleControl>();
        myCarRigidbody = car.GetComponent<Rigidbody>();
        curCar = car.GetComponent<Cars>();
    }

    /// <summary>
    /// Buckets level time into 30-second bands for analytics. 270 lies in two bands and returns the
    /// earlier "241 - 270", and anything past 300 returns "300+".
    /// </summary>
    string GetDuration()
    {
        if (Time.timeSinceLevelLoad >= 0 && Time.timeSinceLevelLoad <= 30)
        {
            return "0 - 30";
        }
        if (Time.timeSinceLevelLoad >= 31 && Time.timeSinceLevelLoad <= 60)
        {
            return "31 - 60";
        }
        if (Time.timeSinceLevelLoad >= 61 && Time.timeSinceLevelLoad <= 90)
        {
            return "61 - 90";
        }
        if (Time.timeSinceLevelLoad >= 91 && Time.timeSinceLevelLoad <= 120)
        {
            return "91 - 120";
        }
        if (Time.timeSinceLevelLoad >= 121 && Time.timeSinceLevelLoad <= 150)
        {
            return "121 - 150";
        }
        if (Time.timeSinceLevelLoad >= 151 && Time.timeSinceLevelLoad <= 180)
        {
            return "151 - 180";
        }
        if (Time.timeSinceLevelLoad >= 181 && Time.timeSinceLevelLoad <= 210)
        {
            return "181 - 210";
        }
        if (Time.timeSinceLevelLoad >= 211 && Time.timeSinceLevelLoad <= 240)
        {
            return "211 - 240";
        }
        if (Time.timeSinceLevelLoad >= 241 && Time.timeSinceLevelLoad <= 270)
        {
            return "241 - 270";
        }
        if (Time.timeSinceLevelLoad >= 270 && Time.timeSinceLevelLoad <= 300)
        {
            return "270 - 300";
        }
        return "300+";
    }

    /// <summary>
    /// Checks every loaded scene, additive ones included, for an exact name match.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Makes TimeTrail's car at carIndex the player car. It parents the car under the cars
    /// container, activates it at unit scale and rebinds the control references; carIndex must be
    /// within TimeTrail.cars.
    /// </summary>
    public void SwitchCar(int carIndex)
    {
        carNumber = PlayerPrefs.GetInt("Car", 0);
        GameObject car = FindObjectOfType<TimeTrail>().cars[carIndex];

        car.transform.parent = carsContainer.gameObject.transform;
        car.SetActive(true);
        car.transform.localScale = Vector3.one;
        myCar = car.GetComponent<VehicleControl>();
        myCarRigidbody = myCar.GetComponent<Rigidbody>();
        curCar = car.GetComponent<Cars>();
    }
    /// <summary>
    /// Logs one revive-cost event per revive: the first revive's cost, then the second's, then the
    /// third's cost for every further revive. reviveCounter 5 sends Revive_Coins, Revive_Coins_2
    /// and three Revive_Coins_3 events, and 0 sends none. win selects the Win or Lose event name.
    /// </summary>
    private void LogGAReviveCoins(string chapterNumber, bool win)
    {

        if (win)
        {
            print("revive counter ++++++++++++++++++++++++++++++++++++ " + reviveCounter);
            if (reviveCounter == 1)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
            }
            else if (reviveCounter == 2)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
            }
            else if (reviveCounter == 3)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_3.ToString(), 1);
            }
            else if (reviveCounter > 3)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
                // reviveCounter - 2 repeats cover the third revive onward; for example, 4 gives
                // two Revive_Coins_3 events.
                for (int i = 0; i < reviveCounter - 2; i++)
                {
                    GAHelper.LogEvent("Chapter " + chapterNumber + " Win Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_3.ToString(), 1);
                }
            }
        }
        else
        {
            print("revive counter ++++++++++++++++++++++++++++++++++++ " + reviveCounter);
            if (reviveCounter == 1)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
            }
            else if (reviveCounter == 2)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
            }
            else if (reviveCounter == 3)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_3.ToString(), 1);
            }
            else if (reviveCounter > 3)
            {
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins.ToString(), 1);
                GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_2.ToString(), 1);
                for (int i = 0; i < reviveCounter - 2; i++)
                {
                    GAHelper.LogEvent("Chapter " + chapterNumber + " Lose Level " + thisLevelNumber, "Revive", RALVENIXGameConstants.Revive_Coins_3.ToString(), 1);
                }
            }
        }

    }

    /// <summary>
    /// Sets and returns the "Chapter N : next" label for the current mode. In any other mode it
    /// returns the value left by earlier code unchanged.
    /// </summary>
    public string GetCurrentChapterAndLevel()
    {
        if (RALVENIXGameConstants.gameModePF == GameModePF.CITY_TESTING)
        {
            RALVENIXGameConstants.LastUnlockedLevel = "Chapter 1 : " + nextLevelNumber;
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
        {
            RALVENIXGameConstants.LastUnlockedLevel = "Chapter 2 : " + nextLevelNumber;
        }
        else if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
        {
            RALVENIXGameConstants.LastUnlockedLevel = "Chapter 3 : " + nextLevelNumber;
        }
        return RALVENIXGameConstants.LastUnlockedLevel;
    }
}
