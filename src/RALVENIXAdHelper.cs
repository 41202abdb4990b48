/*
 * Keeps one persistent ad controller that shows and hides MoPub banners by scene and drives
 * IronSource interstitials and rewarded videos. Awake keeps only the first instance, reads the
 * Android advertising ID and loads MoPub plugins for every ad unit ID in the two dictionaries;
 * Start then initialises IronSource with that ID. OnLevelLoaded and OnMopubBannerLoaded apply the
 * same scene-name rules to banner visibility. Interstitial state is shared through static flags in
 * RALVENIXGameConstants plus interstitialTimer: CheckForInterstitial requests or shows, and the
 * IronSource ready, failed and closed events set or clear the flags. Rewarded-video rewards are
 * routed by the isRewardForDoubleCoins and isRewardFromStore flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Prime31;

public class RALVENIXAdHelper : MonoBehaviour
{

    #region INIT
    /// <summary>
    /// Holds the first RALVENIXAdHelper to run Awake; any later copy finds this set and destroys
    /// its own GameObject.
    /// </summary>
    private static RALVENIXAdHelper instance = null;
    /// <summary>
    /// Seconds counted since the last interstitial close or rewarded-video reward. It is static so
    /// the static CheckForInterstitialSuperSonic can compare it against
    /// RALVENIXGameConstants.InterstitialTimer.
    /// </summary>
    public static float interstitialTimer = 0f;

    /// <summary>
    /// Filled by Ad_ID during Awake and read in Start; left empty when the user limits ad tracking.
    /// </summary>
    private string advertisingID;
    private bool limitTracking;

    /// <summary>
    /// Maps a network name to its banner ad unit IDs. The key is never read; Awake only merges the
    /// values into the plugin load list.
    /// </summary>
    private Dictionary<string, string[]> _bannerDict = new Dictionary<string, string[]>
    {
        {"MoPub", new string[] {RALVENIXGameConstants.mopubBannerPhoneID, RALVENIXGameConstants.mopubBannerTabID, RALVENIXGameConstants.mopubExitAdPhoneID, RALVENIXGameConstants.mopubExitAdTabID}}
    };

    /// <summary>
    /// Same layout as _bannerDict, for interstitial ad unit IDs.
    /// </summary>
    private Dictionary<string, string[]> _interstitialDict = new Dictionary<string, string[]>
    {
        {"MoPub", new string[] {RALVENIXGameConstants.mopubInterstitialPhoneID, RALVENIXGameConstants.mopubInterstitialTabID}}
    };

    #endregion
    #region INIT_METHODS

    //sets up mopub and iron source event calls
    void OnEnable()
    {
        // Every subscription here is to a static event and has a matching removal in OnDisable.
        // Any handler added to this list needs the same removal there, or the event keeps a
        // reference to this component.
        SceneManager.sceneLoaded += OnLevelLoaded;

        MoPubManager.onAdLoadedEvent += OnMopubBannerLoaded;
        MoPubManager.onAdFailedEvent += OnMopubBannerLoadFailed;
        MoPubManager.onAdClickedEvent += OnMopubBannerClicked;
        MoPubManager.onAdExpandedEvent += OnMopubBannerExpanded;
        MoPubManager.onAdCollapsedEvent += OnMopubBannerCollapsed;

        MoPubManager.onInterstitialLoadedEvent += OnMopubInterstitialLoaded;
        MoPubManager.onInterstitialFailedEvent += OnMopubInterstitialFailed;
        MoPubManager.onInterstitialShownEvent += OnMopubInterstitialShown;
        MoPubManager.onInterstitialClickedEvent += OnMopubInterstitialClicked;
        MoPubManager.onInterstitialDismissedEvent += OnMopubInterstitialDismissed;
        MoPubManager.onInterstitialExpiredEvent += OnMopubInterstitialExpired;


        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;

        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        IronSourceEvents.onInterstitialAdReadyEvent += OnIronsourceInterstitialReady;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += OnIronsourceInterstitialLoadFailed;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += OnIronsourceInterstitialShowSucceeded;
        IronSourceEvents.onInterstitialAdShowFailedEvent += OnIronsourceInterstitialShowFailed;
        IronSourceEvents.onInterstitialAdClickedEvent += OnIronsourceInterstitialAdClicked;
        IronSourceEvents.onInterstitialAdOpenedEvent += OnIronsourceInterstitialAdOpened;
        IronSourceEvents.onInterstitialAdClosedEvent += OnIronsourceInterstitialAdClosed;

    }
    //unsubcribes to mopub and iron source event calls
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;

        MoPubManager.onAdLoadedEvent -= OnMopubBannerLoaded;
        MoPubManager.onAdFailedEvent -= OnMopubBannerLoadFailed;
        MoPubManager.onAdClickedEvent -= OnMopubBannerClicked;
        MoPubManager.onAdExpandedEvent -= OnMopubBannerExpanded;
        MoPubManager.onAdCollapsedEvent -= OnMopubBannerCollapsed;

        MoPubManager.onInterstitialLoadedEvent -= OnMopubInterstitialLoaded;
        MoPubManager.onInterstitialFailedEvent -= OnMopubInterstitialFailed;
        MoPubManager.onInterstitialShownEvent -= OnMopubInterstitialShown;
        MoPubManager.onInterstitialClickedEvent -= OnMopubInterstitialClicked;
        MoPubManager.onInterstitialDismissedEvent -= OnMopubInterstitialDismissed;
        MoPubManager.onInterstitialExpiredEvent -= OnMopubInterstitialExpired;

        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;

        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;

        IronSourceEvents.onInterstitialAdReadyEvent -= OnIronsourceInterstitialReady;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= OnIronsourceInterstitialLoadFailed;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= OnIronsourceInterstitialShowSucceeded;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= OnIronsourceInterstitialShowFailed;
        IronSourceEvents.onInterstitialAdClickedEvent -= OnIronsourceInterstitialAdClicked;
        IronSourceEvents.onInterstitialAdOpenedEvent -= OnIronsourceInterstitialAdOpened;
        IronSourceEvents.onInterstitialAdClosedEvent -= OnIronsourceInterstitialAdClosed;
    }
    void Awake()
    {
        // A scene reload that brings a second copy of this object lands here. The return stops
        // that copy from reading the ID again and reloading plugins before it is destroyed.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        // Runs in Awake so that advertisingID and limitTracking are set before Start passes them
        // to IronSource.
        Ad_ID();

        //Creates an array of all the ad unit ids to be loaded.
        string[] bannerPluginKeys = new string[0];
        string[] interstitialPluginKeys = new string[0];

        // Union merges each value array into the result and drops duplicates. With the single
        // "MoPub" entry, bannerPluginKeys ends up with the four banner IDs, or fewer if any two
        // constants are equal.
        foreach (string[] names in _bannerDict.Values)
        {
            bannerPluginKeys = bannerPluginKeys.Union(names).ToArray();
        }
        foreach (string[] names in _interstitialDict.Values)
        {
            interstitialPluginKeys = interstitialPluginKeys.Union(names).ToArray();
        }
        // Registers every banner and interstitial unit in one call each, before OnLevelLoaded can
        // create or show a banner for them.
        MoPub.loadBannerPluginsForAdUnits(bannerPluginKeys);
        MoPub.loadInterstitialPluginsForAdUnits(interstitialPluginKeys);

    }
    void OnDestroy()
    {
    }
    void Start()
    {
        Debug.Log("advertisingID " + advertisingID);
        GAHelper.LogEvent("Advertising ID", "ID's", advertisingID, 1);
        // Publishes the ID so other code can read it through RALVENIXGameConstants.advertising_ID.
        RALVENIXGameConstants.advertising_ID = advertisingID;

        string appKey = RALVENIXGameConstants.SUPERSONIC_APPLICATION_KEY;

        // The user ID is passed only when tracking is allowed. With tracking limited,
        // advertisingID is already empty.
        if (!limitTracking)
            IronSource.Agent.setUserId(advertisingID);
        // Initialises both IronSource ad units that this class later loads or shows. The two calls
        // after it report the app start and ask the SDK to check its integration.
        IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);

        IronSource.Agent.reportAppStarted();
        IronSource.Agent.validateIntegration();
    }

    //Takes the advertising id and limit tracking status; the id is left empty when the user limits ad tracking.
    private void Ad_ID()
    {

        // Uses JNI through AndroidJavaClass, so it only works on an Android device. The current
        // activity from UnityPlayer is passed as the context to
        // AdvertisingIdClient.getAdvertisingIdInfo.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass advertisingIdClient = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
        AndroidJavaObject adInfo = advertisingIdClient.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
        advertisingID = adInfo.Call<string>("getId").ToString();
        limitTracking = adInfo.Call<bool>("isLimitAdTrackingEnabled");
        if (limitTracking)
            advertisingID = string.Empty;
    }
    void OnApplicationPause(bool isPaused)
    {
        // Forwards the pause and resume state to IronSource.
        IronSource.Agent.onApplicationPause(isPaused);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
            }
        }
    }
    #endregion
    #region LEVEL_LOAD_EVENTS

    //LevelLoad Event Calls for MoPub
    //Uses the Exit game popup to determine what Ad unit to use

    private void OnLevelLoaded(Scene s, LoadSceneMode mode)
    {
        // Runs after every scene load in three passes. The first creates the top banner on
        // level-select scenes, the second shows or hides the regular banner by scene name, and the
        // third overrides that for the four gameplay scenes. Later passes win: loading "roadsigns"
        // with IsInGameBannerOn at 0 first calls ToggleBanner(true), then ToggleBanner(false).
        // Every showBanner call on an exit-ad ID here passes false, so this method only ever hides
        // those units.
        Debug.Log("ActiveScene " + SceneManager.GetActiveScene().name);
        #region BANNER_LEVELSELECT_ENABLE

        // Only banner creation is skipped when ads are removed; the show and hide passes below
        // still run.
        if (!RALVENIXGameConstants.AdsRemoved)
        {
            if (SceneManager.GetActiveScene().name == "LevelSelect" || SceneManager.GetActiveScene().name == "LevelSelect_Challenge"
                || SceneManager.GetActiveScene().name == "LevelSelect_SpecialOps")
            {
                // DeviceSize.isPhone selects the phone or tablet unit ID; every device branch in
                // this class makes the same choice.
                if (DeviceSize.isPhone())
                {
                    Debug.Log("Adtest - Create Banner");
                    MoPub.createBanner(RALVENIXGameConstants.mopubBannerPhoneID, MoPubAdPosition.TopCenter);
                }
                else
                {
                    Debug.Log("Adtest - Create Banner");
                    MoPub.createBanner(RALVENIXGameConstants.mopubBannerTabID, MoPubAdPosition.TopCenter);
                }
            }
        }
        #endregion


        #region DISABLE_ADS_OVERRIDE_STORECALL
        // Banners are always hidden in Intro, ChapterSelect, Garage and Store, and in LevelSelect
        // or GameOver only while isStoreLoaded is set. While the exit-game popup is active, the
        // exit-ad banner is left as it is.
        if (SceneManager.GetActiveScene().name == "Intro" || SceneManager.GetActiveScene().name == "ChapterSelect" || SceneManager.GetActiveScene().name == "Garage" || SceneManager.GetActiveScene().name == "Store"
            || (SceneManager.GetActiveScene().name == "LevelSelect" && RALVENIXGameConstants.isStoreLoaded)
            || (SceneManager.GetActiveScene().name == "GameOver" && RALVENIXGameConstants.isStoreLoaded))
        {
            //Hides all banners. Kind of redundant to hide "Toggle banner" when there is an extremely similar statement below utilizing show(false)
            ToggleBanner(false);
            if (DeviceSize.isPhone())
            {
                if (!RALVENIXGameConstants.isExitGamePopupActive)
                {
                    //Hides the Exit Ad Banner
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
                }
            }
            else
            {
                if (!RALVENIXGameConstants.isExitGamePopupActive)
                {
                    //Hides the Exit Ad Banner
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
                }

            }
        }
        else
        {
            // Every other scene shows the regular banner and hides the exit-ad banner, whether or
            // not the exit popup is active.
            ToggleBanner(true);
            if (DeviceSize.isPhone())
            {
                Debug.Log("Adtest -  Banner show");
                MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
            }
            else
            {
                Debug.Log("Banner show");
                MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
            }

        }

        #endregion





        #region INTERSTITIAL_IN_GAME
        //In game ad usage check which is partially handled by main game elements
        if (SceneManager.GetActiveScene().name == "roadsigns" ||
            SceneManager.GetActiveScene().name == "roadsigns_dusk" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Day" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Evening")
        {
            // The second pass has already shown the banner for these scenes, so 1 repeats that and
            // 0, checked below, reverses it. Any other value leaves the second pass's result.
            if (RALVENIXGameConstants.IsInGameBannerOn == 1)
            {
                ToggleBanner(true);
                if (DeviceSize.isPhone())
                {
                    Debug.Log("Banner show");
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
                }
                else
                {
                    Debug.Log("Banner show");
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
                }
            }
        }

        if (SceneManager.GetActiveScene().name == "roadsigns" ||
            SceneManager.GetActiveScene().name == "roadsigns_dusk" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Day" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Evening")
        {
            if (RALVENIXGameConstants.IsInGameBannerOn == 0)
            {
                ToggleBanner(false);
                if (DeviceSize.isPhone())
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
                }
                else
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
                }
            }
        }


        //
        //End Game Stuff
        //
        if (SceneManager.GetActiveScene().name == "GameOver")
        {
        }
        #endregion
    }


    #endregion
    #region AD_HANDLING_AND_EVENT_FUNCTIONS


    /// <summary>
    /// Acts as a small state machine over two shared flags. If neither flag is set, it requests a
    /// load while online. If a load is reported and IronSource agrees it is ready, it shows once
    /// enough time has passed. If a request is in flight, it does nothing. For example, if
    /// InterstitialTimer were 60 and interstitialTimer 45, it only logs the timer; at 60 or more it
    /// shows.
    /// </summary>
    public static void CheckForInterstitialSuperSonic()
    {
        if (!RALVENIXGameConstants.AdsRemoved)
        {
            Debug.Log("Adtest - CheckForInterstitial");
            //If an interstial has not been requested and there is no loaded interstial, request a new interstitial.
            if (!RALVENIXGameConstants.isInterstitialRequested && !RALVENIXGameConstants.isInterstitialLoaded)
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // The flag is set before loading so repeated calls do not start another load
                    // until the ready or load-failed event clears it. When offline nothing is set,
                    // so the next call tries again.
                    RALVENIXGameConstants.isInterstitialRequested = true;
                    Debug.Log("Adtest - request interstitial");
                    IronSource.Agent.loadInterstitial();
                }
            }
            //If an Interstitial has been loaded, Show the Interstitial

            else if (RALVENIXGameConstants.isInterstitialLoaded && IronSource.Agent.isInterstitialReady())
            {

                if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
                {
                    // GameOver._inst is only checked when it exists; while its app-rater popup is
                    // visible, the show is skipped and tried again on a later call.
                    if (GameOver._inst != null)
                    {
                        if (GameOver._inst.appRaterPopup.activeSelf == true)
                        {
                            return;
                        }
                    }
                    Debug.Log("Adtest - Show interstitial");
                    // Flags and the timer are not reset here; OnIronsourceInterstitialAdClosed
                    // resets them and preloads the next interstitial.
                    IronSource.Agent.showInterstitial();

                }
                else
                {
                    Debug.Log("Adtest - Timer : " + interstitialTimer);
                }

            }
        }
    }

    //this calls an interstitial call for the free game version. This acts as a dummy function to determine what paid network to call to run the calls
    //Currenlty this just calls Supersonic

    public static void CheckForInterstitial()
    {
        // Forwards to the IronSource path, which is the only network this method reaches.
        CheckForInterstitialSuperSonic();
    }


    //Handles calling rewarded videos. Called from in game button press and command
    public static void ShowRewardedVideo()
    {
        // Checks connectivity and then availability before showing. Game music is muted by
        // disabling the GameManager AudioSource; RewardedVideoAdClosedEvent or
        // RewardedVideoAdShowFailedEvent turns it back on. On either failure path the double-coins
        // flag is cleared so a later reward is not paid out as double coins.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                Debug.Log("Adtest  - Show Rewarded Video");
                if (GameManager.gameManager != null)
                {
                    GameManager.gameManager.GetComponent<AudioSource>().enabled = false;
                }
                if (RALVENIXGameConstants.isRewardForDoubleCoins)
                {
                    GAHelper.LogEvent("Double Coins", GameManager.gameManager != null ? GameManager.gameManager.GetCurrentChapterAndLevel() : RALVENIXGameConstants.LastUnlockedLevel);
                }
                IronSource.Agent.showRewardedVideo();
                // Counts show requests, not granted rewards.
                RALVENIXGameConstants.NoOFAdsWatchedForCoins++;
            }
            else
            {
                EtceteraAndroid.showAlert("No Video Available.", "Please Try Again Later.", "OK");
                if (RALVENIXGameConstants.isRewardForDoubleCoins)
                {
                    RALVENIXGameConstants.isRewardForDoubleCoins = false;
                    GAHelper.LogEvent("Double Coins", "No Video Available", GameManager.gameManager != null ? GameManager.gameManager.GetCurrentChapterAndLevel() : RALVENIXGameConstants.LastUnlockedLevel);
                }
            }
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            if (RALVENIXGameConstants.isRewardForDoubleCoins)
            {
                RALVENIXGameConstants.isRewardForDoubleCoins = false;
                GAHelper.LogEvent("Double Coins", "No Internet", GameManager.gameManager != null ? GameManager.gameManager.GetCurrentChapterAndLevel() : RALVENIXGameConstants.LastUnlockedLevel);
            }
        }
    }
    //Keeps track of interstitial time
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this sums scaled game time
        // and stops while Time.timeScale is 0.
        interstitialTimer += Time.deltaTime;
    }
    //Toggle Banners which is a depreciation
    public static void ToggleBanner(bool show)
    {

        // Affects only the regular banner unit for the current device size; callers hide the
        // exit-ad units separately.
        if (DeviceSize.isPhone())
        {
            MoPub.showBanner(RALVENIXGameConstants.mopubBannerPhoneID, show);
        }
        else
        {
            MoPub.showBanner(RALVENIXGameConstants.mopubBannerTabID, show);
        }
    }
    #endregion
    #region AD_EVENTS
    //Mopub events calls
    private void OnMopubBannerLoaded(float height)
    {
        Debug.Log("Adtest -  mopub banner loaded. height: " + height);
        // Applies only the hide rules of OnLevelLoaded again, so a banner whose load completes
        // after a scene change ends in the same state that OnLevelLoaded set. No show branch is
        // repeated here.
        if (SceneManager.GetActiveScene().name == "Intro" || SceneManager.GetActiveScene().name == "ChapterSelect" || SceneManager.GetActiveScene().name == "Garage" || SceneManager.GetActiveScene().name == "Store"
        || (SceneManager.GetActiveScene().name == "LevelSelect" && RALVENIXGameConstants.isStoreLoaded)
        || (SceneManager.GetActiveScene().name == "GameOver" && RALVENIXGameConstants.isStoreLoaded))
        {
            ToggleBanner(false);
            if (DeviceSize.isPhone())
            {
                if (!RALVENIXGameConstants.isExitGamePopupActive)
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
                }
            }
            else
            {
                if (!RALVENIXGameConstants.isExitGamePopupActive)
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
                }

            }
        }
        if (SceneManager.GetActiveScene().name == "roadsigns" ||
            SceneManager.GetActiveScene().name == "roadsigns_dusk" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Day" ||
            SceneManager.GetActiveScene().name == "Training_Ground_Evening")
        {
            if (RALVENIXGameConstants.IsInGameBannerOn == 0)
            {
                ToggleBanner(false);
                if (DeviceSize.isPhone())
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdPhoneID, false);
                }
                else
                {
                    MoPub.showBanner(RALVENIXGameConstants.mopubExitAdTabID, false);
                }
            }
        }
    }

    private void OnMopubBannerLoadFailed(string errorMsg)
    {
        Debug.Log("Adtest -  mopub banner onAdFailedEvent: " + errorMsg);
    }
    private void OnMopubBannerClicked(string adUnitId)
    {
        Debug.Log("onAdClickedEvent: " + adUnitId);
    }
    private void OnMopubBannerExpanded(string adUnitId)
    {
        Debug.Log("onAdExpandedEvent: " + adUnitId);
    }
    private void OnMopubBannerCollapsed(string adUnitId)
    {
        Debug.Log("onAdCollapsedEvent: " + adUnitId);
    }
    private void OnMopubInterstitialLoaded(string adUnitId)
    {
        Debug.Log("onInterstitialLoadedEvent: " + adUnitId);
        // Sets the same shared flags as OnIronsourceInterstitialReady.
        // CheckForInterstitialSuperSonic still requires IronSource.Agent.isInterstitialReady
        // before it shows anything.
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
    }
    private void OnMopubInterstitialFailed(string errorMsg)
    {
        Debug.Log("onInterstitialFailedEvent: " + errorMsg);
    }
    private void OnMopubInterstitialShown(string adUnitId)
    {
        Debug.Log("onInterstitialShownEvent: " + adUnitId);
    }
    private void OnMopubInterstitialClicked(string adUnitId)
    {
        Debug.Log("onInterstitialClickedEvent: " + adUnitId);
    }
    private void OnMopubInterstitialDismissed(string adUnitId)
    {
        Debug.Log("onInterstitialDismissedEvent: " + adUnitId);
    }
    private void OnMopubInterstitialExpired(string adUnitId)
    {
        Debug.Log("onInterstitialExpiredEvent: " + adUnitId);
    }


    // IRON SOURCE EVENT CALLS START
    #region SuperSonic_Event_Calls
    //Methods for supersonic rewarded ads.
    private void RewardedVideoInitSuccessEvent()
    {
        Debug.Log("Adtest - Init rewarded video Success ");
    }

    private void RewardedVideoInitFailEvent(IronSourceError error)
    {
        Debug.Log("Adtest - Init rewarded video error ");
    }
    private void RewardedVideoAdOpenedEvent()
    {
        Debug.Log("Adtest -  RewardedVideoAdOpenedEvent");

    }

    private void RewardedVideoAdClosedEvent()
    {
        Debug.Log("Adtest - RewardedVideoAdClosedEvent");
        // Undoes what ShowRewardedVideo changed: resumes a paused game if one exists and turns the
        // music AudioSource back on.
        if(Pause.pause != null)
        {
            Pause.pause.Resume();
        }
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.GetComponent<AudioSource>().enabled = true;
        }

    }
    private void RewardedVideoAvailabilityChangedEvent(bool available)
    {

        Debug.Log("Adtest  - RewardedVideoAvailabilityChangedEvent");
    }
    private void RewardedVideoAdStartedEvent()
    {
        
    }
    private void RewardedVideoAdEndedEvent()
    {
        
    }
    private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        Debug.Log("Adtest  - RewardedVideoAdRewardedEvent");
        // Rewards are routed in a fixed order: double coins first, then the store reward, and any
        // reward with neither flag set is handled as a revive. Each flag is cleared before it is
        // used, so one reward is only paid out once.
        interstitialTimer = 0f;
        //Resets interstitial timer so an ad will not be shown right away after an activated watch.
        if (RALVENIXGameConstants.isRewardForDoubleCoins)
        {
            RALVENIXGameConstants.isRewardForDoubleCoins = false;
            RALVENIXGameConstants.rewardDoubleCoinEvent.Invoke();
        }
        else if (RALVENIXGameConstants.isRewardFromStore)
        {
            RALVENIXGameConstants.isRewardFromStore = false;
            // Adds the reward to the saved balance. For example, a balance of 200 with
            // RewardVideo_Coins at 50 writes 250 under KEY_COINBALANCE and adds 50 to
            // TotalCreditsEarned.
            int rCoins = ScoreManager.GetCoinBalance() + RALVENIXGameConstants.RewardVideo_Coins;
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, rCoins);
            RALVENIXGameConstants.TotalCreditsEarned = RALVENIXGameConstants.TotalCreditsEarned + RALVENIXGameConstants.RewardVideo_Coins;
            GAHelper.LogEvent("Total Credits Earned ", "Coins", RALVENIXGameConstants.TotalCreditsEarned.ToString(), 1);
        }
        else 
        {                    //Condition for revive
            if (Pause.pause != null)
            {
                Pause.pause.Resume();
            }
            GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.ACH_Not_Giving_Up_Yet);
            // Traced with maxTimeInSeconds 120, originalMaxTimeInSec 120 and timeRemaining 10: 120
            // + 120 = 240, then 240 - 10 = 230.
            if (GameManager.gameManager.isTimetrial)
            {
                GameManager.gameManager.maxTimeInSeconds = GameManager.gameManager.maxTimeInSeconds + UIManager.ui.originalMaxTimeInSec;
                GameManager.gameManager.maxTimeInSeconds = GameManager.gameManager.maxTimeInSeconds - GameManager.gameManager.timeRemaining;
            }
            // Accuracy tests restart the damage count at 1; other modes set it to maxDamage.
            if (GameManager.gameManager.isAccuracyTest)
            {
                GameManager.gameManager.currentDamage = 1;
            }
            else
            {
                GameManager.gameManager.currentDamage = GameManager.gameManager.maxDamage;
            }
            // Switches the UI from the revive panel back to gameplay, counts the revive and sets
            // the game state back to INGAME.
            UIManager.ui.onScreenUIPanel.SetActive(true);
            UIManager.ui.revivePanel.SetActive(false);
            UIManager.ui.UpdateDamage();
            GameManager.gameManager.reviveCounter++;
            GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
            RALVENIXGameConstants.gameOverByPedestrian = false;
            if (FindObjectOfType<ControlSFX>() != null)
            {
                // Settings are divided by 6, so a setting of 6 gives volume 1.0 and 3 gives 0.5.
                FindObjectOfType<ControlSFX>().GetComponent<AudioSource>().volume = RALVENIXGameConstants.sfx / 6f;
            }
            if (GameManager.gameManager.GetComponent<AudioSource>() != null)
            {
                GameManager.gameManager.GetComponent<AudioSource>().volume = RALVENIXGameConstants.music / 6f;
            }
            Profile.RevivesUsed++;
        }
    }
    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // Clears both reward flags so the next reward is not routed to a request that failed, and
        // turns the music back on.
        if (RALVENIXGameConstants.isRewardForDoubleCoins)
        {
            RALVENIXGameConstants.isRewardForDoubleCoins = false;

        }
        RALVENIXGameConstants.isRewardFromStore = false;
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.GetComponent<AudioSource>().enabled = true;
        }
    }

    //Method for supersonic interstitial ad events

    private void InterstitialInitSuccessEvent()
    {
        Debug.Log("Adtest - InterstitialInitSuccessEvent");
        RALVENIXGameConstants.isSupersonicInit = true;
    }

    private void OnIronsourceInterstitialLoadFailed(IronSourceError error)
    {
        // Clearing both flags lets the next CheckForInterstitial call take the request branch
        // again.
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        Debug.Log("Adtest -  InterstitialAdLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }

    private void OnIronsourceInterstitialShowSucceeded()
    {
        Debug.Log("Adtest - InterstitialAdShowSucceededEvent");
    }

    private void OnIronsourceInterstitialShowFailed(IronSourceError error)
    {
        // With both flags cleared, CheckForInterstitial immediately issues a new load request if
        // ads are on and the device is online.
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
        Debug.Log("Adtest -  InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }
    void ISAvailability(bool available)
    {
        Debug.Log("Adtest - Interstitial status " + available);
    }

    private void OnIronsourceInterstitialAdClicked()
    {
        Debug.Log("Adtest - InterstitialAdClickedEvent");
    }

    private void OnIronsourceInterstitialAdClosed()
    {
        // Resetting the timer makes the next interstitial wait the full InterstitialTimer
        // interval. Clearing the flags and calling CheckForInterstitial preloads the next
        // interstitial.
        interstitialTimer = 0f;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        CheckForInterstitial();
        Debug.Log("Adtest - InterstitialAdClosedEvent");
    }

    private void InterstitialInitFailEvent(IronSourceError error)
    {
        RALVENIXGameConstants.isSupersonicInit = false;
        Debug.Log("Adtest - InterstitialInitFailEvent");
    }
    private void OnIronsourceInterstitialReady()
    {

        // Makes the show branch of CheckForInterstitialSuperSonic reachable and ends the in-flight
        // request.
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
        Debug.Log("Adtest - InterstitialAdReadyEvent");
    }

    private void OnIronsourceInterstitialAdOpened()
    {
        Debug.Log("Adtest - InterstitialAdOpenedEvent");
    }
    #endregion
    // IRON SOURCE EVENT CALLS END

    #endregion
}
