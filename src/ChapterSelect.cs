/*
 * Runs the chapter and mode selection menu: it shows the coin balance, locks the free drive and
 * special ops modes behind coin purchases saved as P31Prefs keys, and opens challenge missions
 * only after a star record exists for one level key. Start sets the labels, blips, default car and
 * location permission popup. Button handlers then either load a scene or toggle popups. In both
 * unlock flows, the open handler picks an "unlocked" or "locked" popup from the balance, and the
 * "unlock now" handler deducts the cost, saves the flag and shows a congrats popup. Mode and state
 * pass to other scenes through static fields on RALVENIXGameConstants.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class ChapterSelect : MonoBehaviour
{

    public Text coinBalance;
    public GameObject permissionPopup;
    /// <summary>
    /// Static, so it lasts across reloads of this scene within one run. It is set whenever the
    /// in-game popup is shown, which limits the rationale branch in Start to once per run.
    /// </summary>
    public static bool HasAskedForPermission;
    public Image CharacterImginPermission;
    public Button PromoBtn_1;
    public Button PromoBtn_2;
    public Button PromoBtn_3;
    private Sprite happyFace;
    public GameObject FreeDriveLockedPopUp;
    public GameObject FreeDriveUnLockedPopUp;
    public GameObject CongratsPopUp;
    public GameObject ChallengeLockedPopUp;
    public GameObject ChallengeUnLockedPopUp;
    public GameObject ChallengeCongratsPopUp;
    public Text totalCoins;
    public Text totalCoinsChallenge;
    public Text FreeDriveRequiredCoins;
    public Text ChallengeRequiredCoins;
    /// <summary>
    /// Assigned in Awake only while still null, so the first instance keeps the slot and later
    /// instances leave it alone.
    /// </summary>
    public static ChapterSelect _inst;

    public Sprite Default_1;
    public Sprite Default_2;
    public Sprite Default_3;
    public GameObject TimePanel;
    public GameObject ProfilePanel;
    public GameObject missionsLockedPanel;
    public GameObject missionsBlip;
    public GameObject specOpsBlip;
    public GameObject carsBlip;
    public Text specOpsCoinsReq;
    public Text specOpsCoinsReqLocked;

    public GameObject page1;
    public GameObject page2;
    /// <summary>
    /// Cached by CloseAlsoPlay from the scene's Cars object. OpenAlsoPlay hides it and
    /// CloseAlsoPlay shows it again.
    /// </summary>
    GameObject car;
    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
    }
    void Start()
    {
        // Puts the menu on page1 with the car visible and caches the car before anything else
        // runs.
        CloseAlsoPlay();
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();

        specOpsCoinsReq.text = "UNLOCK THIS MODE WITH " + RALVENIXGameConstants.UnlockChallenges_Coins.ToString() + " COINS.";
        specOpsCoinsReqLocked.text = "UNLOCK THIS MODE WITH " + RALVENIXGameConstants.UnlockChallenges_Coins.ToString() + " COINS.";

        // Only the key's presence is tested, not its stored value, so any saved value counts as
        // unlocked.
        if (!P31Prefs.hasKey("IsFreeDriveUnlocked"))
        {
            FreeDriveRequiredCoins.gameObject.SetActive(true);
            FreeDriveRequiredCoins.text = RALVENIXGameConstants.UnlockFreeDrive_Coins.ToString();
        }
        else
        {
            FreeDriveRequiredCoins.gameObject.SetActive(false);
        }
        if (!P31Prefs.hasKey("IsChallengeUnlocked"))
        {
            ChallengeRequiredCoins.gameObject.SetActive(true);
            ChallengeRequiredCoins.text = RALVENIXGameConstants.UnlockChallenges_Coins.ToString();

            // The blip only appears while special ops is still locked and the balance already
            // covers the unlock cost.
            if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.UnlockChallenges_Coins)
            {
                specOpsBlip.SetActive(true);
            }
        }
        else
        {
            ChallengeRequiredCoins.gameObject.SetActive(false);
        }

        if (RALVENIXGameConstants.missionsUnlockedBlip)
        {
            missionsBlip.SetActive(true);
        }
        else
        {
            missionsBlip.SetActive(false);
        }

        if (RALVENIXGameConstants.CarUnlockBlip)
        {
            carsBlip.SetActive(true);
        }
        else
        {
            carsBlip.SetActive(false);
        }

        // On first run, the first car in the list becomes the current car and the last selected
        // index is reset to 0.
        if (!PlayerPrefs.HasKey("CurrentCar"))
        {
            PlayerPrefs.SetString("CurrentCar", CarProperties._instance.Cars[0]._CarName);
            PlayerPrefs.Save();
            RALVENIXGameConstants.Last_Current_Index = 0;
        }

        string permissionName = "android.permission.ACCESS_COARSE_LOCATION";

        // First branch: the permission is not granted and the persisted "asked" flag is absent, so
        // the popup shows once per install. Second branch: the permission is still missing, the OS
        // reports that a rationale should be shown, and the popup has not yet appeared this run.
        if (!EtceteraAndroid.checkSelfPermission(permissionName) && !PlayerPrefs.HasKey("LocationPermissionAsked"))
        {

            GAHelper.LogEvent("Permission popup", "Tapped");
            PlayerPrefs.SetInt("LocationPermissionAsked", 1);
            HasAskedForPermission = true;
            permissionPopup.SetActive(true);

        }
        else if (!EtceteraAndroid.checkSelfPermission(permissionName) && EtceteraAndroid.shouldShowRequestPermissionRationale(permissionName) && !HasAskedForPermission)
        {

            GAHelper.LogEvent("Permission popup", "Tapped");
            HasAskedForPermission = true;
            permissionPopup.SetActive(true);

        }

        // Pause may still be loaded additively when returning here. It is unloaded and time is
        // resumed, and the time scale is reset to 1 afterwards in every case.
        if (GetLoadedSceneByName("Pause"))
        {
            SceneManager.UnloadScene("Pause");
            Time.timeScale = 1;
        }

        Time.timeScale = 1;
    }

    /// <summary>
    /// Hides the custom popup and asks for the native prompt 0.5 s later. Invoke finds the target
    /// by its name string, so renaming ShowNativePermissionPopup would silently stop the request.
    /// </summary>
    public void RequestPermission()
    {
        permissionPopup.SetActive(false);
        Invoke("ShowNativePermissionPopup", 0.50f);
    }
    void ShowNativePermissionPopup()
    {
        string[] permissionArray = new string[] { "android.permission.ACCESS_COARSE_LOCATION" };
        EtceteraAndroid.requestPermissions(permissionArray, 575757);
    }

    void Update()
    {
        // Refreshed every frame, so balance changes made in additively loaded scenes such as Store
        // show up here.
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }

    /// <summary>
    /// Linear scan of the currently loaded scenes with an exact, case-sensitive name comparison.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; ++i)
        {
            if (SceneManager.GetSceneAt(i).name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The sprite spans the whole loaded texture, with its pivot at the centre and 100 pixels per
    /// unit. The texture must exist under Resources.
    /// </summary>
    Sprite GetSpriteFromResources(string name)
    {
        Texture2D tex = Resources.Load(name) as Texture2D;
        Sprite mySprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100);
        return mySprite;
    }

    public void OpenCityDrive()
    {		
        GAHelper.LogEvent("Select Chapter 1", "Tapped");
        GAHelper.LogEvent("Select Chapter 1", "Last unlocked level", RALVENIXGameConstants.LastUnlockedLevel, 1);
        RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
        RALVENIXGameConstants.gameModePF = GameModePF.TRAINING;
        SceneManager.LoadScene("LevelSelect");
    }

    public void OpenChallenge()
    {
        GAHelper.LogEvent("Select Chapter 2", "Tapped");
        GAHelper.LogEvent("Select Chapter 2", "Last unlocked level", RALVENIXGameConstants.LastUnlockedLevel, 1);

        // The key is the stars prefix plus "Level_1_5". Any saved value above 0 opens challenge
        // level select and clears the missions blip. A missing key reads as 0 and shows the locked
        // panel.
        if (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_5", 0) > 0)
        {
            
            RALVENIXGameConstants.missionsUnlockedBlip = false;
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
            SceneManager.LoadScene("LevelSelect_Challenge");
        }
        else
        {
            ShowMissionLockedPopup();
        }
    }

    /// <summary>
    /// While locked, the balance picks the popup. For example, with a cost of 500, a balance of 600
    /// shows the unlock popup, while a balance of 300 shows the locked popup reading "You only have
    /// 300 coins." Once unlocked, it loads special ops level select.
    /// </summary>
    public void OpenSpecialOps()
    {
        if (!P31Prefs.hasKey("IsChallengeUnlocked"))
        {
            if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.UnlockChallenges_Coins)
            {
                ChallengeUnLockedPopUp.SetActive(true);
                ChallengeLockedPopUp.SetActive(false);
            }
            else
            {
                ChallengeLockedPopUp.SetActive(true);
                ChallengeUnLockedPopUp.SetActive(false);
                totalCoinsChallenge.text = "You only have " + ScoreManager.GetCoinBalance().ToString() + " coins.";
            }
        }
        else
        {
            GAHelper.LogEvent("Select Chapter 3", "Tapped");
            GAHelper.LogEvent("Select Chapter 3", "Last unlocked level", RALVENIXGameConstants.LastUnlockedLevel, 1);
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
            SceneManager.LoadScene("LevelSelect_SpecialOps");
        }
    }

    /// <summary>
    /// Same gate as special ops, but once unlocked no scene is loaded here. Only the TimePanel is
    /// shown, if one is assigned.
    /// </summary>
    public void OpenFreeDrive()
    {
        if (!P31Prefs.hasKey("IsFreeDriveUnlocked"))
        {
            if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.UnlockFreeDrive_Coins)
            {
                FreeDriveUnLockedPopUp.SetActive(true);
                FreeDriveLockedPopUp.SetActive(false);
            }
            else
            {
                FreeDriveLockedPopUp.SetActive(true);
                FreeDriveUnLockedPopUp.SetActive(false);
                totalCoins.text = "You only have " + ScoreManager.GetCoinBalance().ToString() + " coins.";
            }
        }

        else
        {
            Debug.Log("added loading scene");
            if (TimePanel != null)
            {
                TimePanel.gameObject.SetActive(true);
            }
            GAHelper.LogEvent("Select Chapter 3", "Tapped");
        }
    }

    /// <summary>
    /// Adds the Loading scene on top, then starts the coroutine by its name string, so StartSceneCo
    /// must keep that name.
    /// </summary>
    public void StartFreeModeScene(string time)
    {
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);					
        StartCoroutine("StartSceneCo",time);
    }

    /// <summary>
    /// Waits 0.1 s after the Loading scene is requested. "day" loads roadsigns and "dusk" loads
    /// roadsigns_dusk, each replacing all loaded scenes. Any other string loads no map, and
    /// Level_free is added to whatever is loaded.
    /// </summary>
    IEnumerator StartSceneCo(string time)
    {
        yield return new WaitForSeconds(0.1f);
        RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
        if(time =="day"){
            GAHelper.LogEvent("Select FD 1", "Tapped");
            SceneManager.LoadScene("roadsigns");
        }       
        else if(time =="dusk"){
            GAHelper.LogEvent("Select FD 2", "Tapped");
            SceneManager.LoadScene("roadsigns_dusk");
        }
        // Level_free is always added on top of the map scene, never loaded on its own.
        SceneManager.LoadScene("Level_free", LoadSceneMode.Additive);
    }

    public void OpenStore()
    {
        GAHelper.LogEvent("Open Store", "Source", "Chapter Select", 1);
        RALVENIXGameConstants.gameState = GameStates.STORE;
        // Loaded additively, so this menu stays underneath and its Update keeps the balance label
        // current.
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }

    public void Garage()
    {
        GAHelper.LogEvent("Open Garage", "Source", "Chapter Select", 1);
        RALVENIXGameConstants.gameState = GameStates.GARAGE;
        SceneManager.LoadScene("Garage");
    }

    public void OpenProfile()
    {
        GAHelper.LogEvent("My Profile", "Tapped");
    }

    /// <summary>
    /// When offline, a native alert is shown. When online and signed in, achievements open.
    /// Otherwise a sign-in is started.
    /// </summary>
    public void OpenAchievement()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (GameServicesHelper.isAuthenticated())
            {
                GameServicesHelper.showAchievements();
            }
            else
            {
                GameServicesHelper.SignIn(true);
            }
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }


    public void OpenSettings()
    {
        SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
    }

    public void BacktoIntro()
    {
        RALVENIXGameConstants.gameState = GameStates.INTRO;
        SceneManager.LoadScene("Intro");
    }

    public void Request()
    {
        print("Request Interstitial");
    }
    public void Show()
    {
        print("Show Interstitial");
    }

    public void ChallengeLaterUnlocked()
    {
        ChallengeUnLockedPopUp.SetActive(false);
    }

    public void ChallengeUnlockNowUnlocked()
    {
        // Writes the new balance directly with no check, relying on the unlock popup appearing
        // only when balance ≥ cost. For example, 800 − 500 stores 300, and the label is refreshed
        // from the balance at the end.
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockChallenges_Coins);
        RALVENIXGameConstants.TotalCreditsUsed += RALVENIXGameConstants.UnlockChallenges_Coins;
        GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1);
        GAHelper.LogEvent("Unlock SO ", RALVENIXGameConstants.LastUnlockedLevel, RALVENIXGameConstants.UnlockChallenges_Coins.ToString(), 1);

        specOpsBlip.SetActive(false);
        // This flag is what Start and OpenSpecialOps test, so after it is set the mode opens
        // straight to level select.
        P31Prefs.setBool("IsChallengeUnlocked", true);
        PlayerPrefs.Save();
        ChallengeUnLockedPopUp.SetActive(false);
        ChallengeLockedPopUp.SetActive(false);
        ChallengeCongratsPopUp.SetActive(true);
        ChallengeRequiredCoins.gameObject.SetActive(false);
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }
    public void ChallengeLaterLocked()
    {
        ChallengeLockedPopUp.SetActive(false);
    }
    public void ChallengeLaterCongrats()
    {
        ChallengeCongratsPopUp.SetActive(false);
    }

    /// <summary>
    /// Sends the player straight into special ops level select from the congrats popup.
    /// </summary>
    public void ChallengeDriveNowCongrats()
    {
        ChallengeCongratsPopUp.SetActive(false);
        Debug.Log("added loading scene");
        RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
        GAHelper.LogEvent("Select Chapter 2", "Tapped");
        SceneManager.LoadScene("LevelSelect_SpecialOps");
    }

    public void LaterUnlocked()
    {
        FreeDriveUnLockedPopUp.SetActive(false);
    }

    /// <summary>
    /// Free drive counterpart of ChallengeUnlockNowUnlocked: it deducts UnlockFreeDrive_Coins, adds
    /// it to the credits-used total and saves the IsFreeDriveUnlocked flag.
    /// </summary>
    public void UnlockNowUnlocked()
    {
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockFreeDrive_Coins);
        RALVENIXGameConstants.TotalCreditsUsed += RALVENIXGameConstants.UnlockFreeDrive_Coins;
        GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1);
        GAHelper.LogEvent("Unlock Free Drive", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString(), 1);
        P31Prefs.setBool("IsFreeDriveUnlocked", true);
        PlayerPrefs.Save();
        FreeDriveUnLockedPopUp.SetActive(false);
        FreeDriveLockedPopUp.SetActive(false);
        CongratsPopUp.SetActive(true);
        FreeDriveRequiredCoins.gameObject.SetActive(false);
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
    }
    public void LaterLocked()
    {
        FreeDriveLockedPopUp.SetActive(false);
    }

    /// <summary>
    /// Closes all six unlock-related popups so none stays over the additively loaded Store.
    /// </summary>
    public void StoreLocked()
    {
        FreeDriveUnLockedPopUp.SetActive(false);
        FreeDriveLockedPopUp.SetActive(false);
        CongratsPopUp.SetActive(false);
        ChallengeUnLockedPopUp.SetActive(false);
        ChallengeLockedPopUp.SetActive(false);
        ChallengeCongratsPopUp.SetActive(false);
        OpenStore();
    }

    public void LaterCongrats()
    {
        CongratsPopUp.SetActive(false);
    }

    /// <summary>
    /// Does the same as the unlocked branch of OpenFreeDrive, showing the time choice panel instead
    /// of loading a scene.
    /// </summary>
    public void DriveNowCongrats()
    {
        CongratsPopUp.SetActive(false);
        Debug.Log("added loading scene");
        if (TimePanel != null)
        {
            TimePanel.gameObject.SetActive(true);
        }
        GAHelper.LogEvent("Select Chapter 3", "Tapped");
    }

    public void ShowMissionLockedPopup()
    {
        missionsLockedPanel.SetActive(true);
    }
    public void HideMissionLockedPopup()
    {
        missionsLockedPanel.SetActive(false);
    }

    /// <summary>
    /// Switches to the also-play page and hides the cached car so it does not show through.
    /// </summary>
    public void OpenAlsoPlay()
    {
        if (car != null)
        {
            car.SetActive(false);
        }
        page1.SetActive(false);
        page2.SetActive(true);
        GAHelper.LogEvent("Select Also Play", "Tapped");
    }

    public void CloseAlsoPlay()
    {
        // Looks up the Cars object again on each call. If none is found, the previously cached car
        // is kept.
        if (FindObjectOfType<Cars>() != null)
        {
            car = FindObjectOfType<Cars>().gameObject;
        }
        if (car != null)
        {
            car.SetActive(true);
        }
        page1.SetActive(true);
        page2.SetActive(false);
    }
}
