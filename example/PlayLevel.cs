// The host's part for playing a level. It creates the managers the level needs and the car prefab
// (Resources "CarsPrefab/<name>"), and, when a scene loads, the objects that scene holds: a level
// scene "Level_<chapter>_<n>" gets the Game Manager, the HUD, the car slot, the parking spots with
// their four triggers, the camera and the compass; "Pause" and "GameOver" get their screens. Run
// starts Training level 1 as the level select does, taps, drives into the spot and prints the result.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds a playable level without scene assets: Prepare creates the managers and car prefabs and
/// hooks OnSceneLoaded, which builds each known scene's objects when that scene loads. StartLevel,
/// Tap, DriveInto and StepToGameOver then drive the game frame by frame.
/// </summary>
public static class PlayLevel
{
    /// <summary>Where the level's parking spots stand, in order; the car slot is at the origin facing +z.</summary>
    public static Vector3[] spots = { new Vector3(0f, 0f, 12f) };
    /// <summary>
    /// Read by BuildLevel when the level scene loads, so it must be set before StartLevel; when
    /// true the GameManager is flagged as raining and a "Rain" object is created.
    /// </summary>
    public static bool rainy;

    public static void Prepare()
    {
        FirstScreen.CreateManagers();
        // Replaces the two named menu clips that CreateManagers gives a null BGAudio with an empty
        // array; the horn and blip share one blank clip.
        AudioManager.aud.BGAudio = new AudioClip[0];
        AudioManager.aud.honkAudio = AudioManager.aud.blipAudio = new AudioClip();
        foreach (string car in new[] { "FireTruck", "Ambulance", "Dodge_Charger_Police", "GazTiger" }) RegisterCar(car);
        // Removing before adding keeps a single subscription when Prepare runs more than once;
        // removing a handler that is not attached does nothing.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public static void Stop()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // The scene name splits on '_' into "Level", chapter and number, so "Level_1_5" builds
        // level 5; the chapter part is not passed on.
        if (scene.name.StartsWith("Level_")) BuildLevel(int.Parse(scene.name.Split('_')[2]));
        else if (scene.name == "Pause") BuildPause();
        else if (scene.name == "GameOver") BuildGameOver();
        else if (scene.name == "CarUnlocked") BuildCarUnlocked();
        else if (scene.name == "ChapterUnlocked") new GameObject("ChapterUnlocked").AddComponent<NewChapterUnlocked>().isMissions = true;
    }

    /// <summary>Plays a level as the level select does and steps until its car stands in the slot.</summary>
    public static GameManager StartLevel(GameModePF chapter, int level)
    {
        RALVENIXGameConstants.gameModePF = chapter;
        LevelDataManager.instance.LoadNextLevel(level);
        // Gives the load at most 60 frames to produce a GameManager holding a car; past that it
        // returns whatever gameManager holds, which can be null.
        for (int i = 0; i < 60 && (GameManager.gameManager == null || GameManager.gameManager.myCar == null); i++) EngineHost.Step();
        return GameManager.gameManager;
    }

    public static void Tap()
    {
        // Holds mouse button 0 down for exactly one stepped frame, then releases it.
        Input.SetMouseButton(0, true);
        EngineHost.Step();
        Input.SetMouseButton(0, false);
    }

    /// <summary>Drives straight on at up to 20 km/h to the spot, brakes to a stop and sends its four triggers the car's collider.</summary>
    public static void DriveInto(MainParker spot)
    {
        VehicleControl car = GameManager.gameManager.myCar;
        // Gives up after 3600 frames, or stops once the car is within 4 units of the spot.
        for (int i = 0; i < 3600 && Vector3.Distance(car.transform.position, spot.transform.position) > 4f; i++)
        {
            // Full throttle below 20 and none at or above it, so the speed hovers around 20
            // instead of climbing.
            UIManager.ui.Accelerator(car.speed < 20f ? 1 : 0);
            EngineHost.Step();
        }
        UIManager.ui.Accelerator(0);
        UIManager.ui.Brake(1);
        while (car.speed > 0.5f) EngineHost.Step();
        UIManager.ui.Brake(0);
        // Calls OnTriggerEnter by name on every ParkCheck object under the spot, passing the car's
        // collider, as if the car had entered all four check boxes at once.
        foreach (ParkCheck check in spot.GetComponentsInChildren<ParkCheck>()) check.gameObject.SendMessage("OnTriggerEnter", CarCollider());
    }

    /// <summary>Steps until the level has ended and the GameOver screen shows its result.</summary>
    public static GameOver StepToGameOver()
    {
        // Steps 0.1 s at a time, up to 60 s of game time, until a GameOver screen has woken; the
        // extra frame after that lets its Start fill in the result texts.
        for (int i = 0; i < 600 && GameOver._inst == null; i++) EngineHost.Step(0.1f);
        EngineHost.Step();
        return GameOver._inst;
    }

    public static Collider CarCollider()
    {
        // Finds the "Collider" box that RegisterCar puts under the body; that box carries the
        // "Car" tag.
        return GameManager.gameManager.myCar.GetComponentInChildren<BoxCollider>();
    }

    public static void Run()
    {
        Prepare();
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
        // Read before the level starts so the printout can show the coins the win added.
        int coinsBefore = ScoreManager.GetCoinBalance();
        GameManager gm = StartLevel(GameModePF.TRAINING, 1);
        Tap();
        DriveInto(gm.allParkings[0]);

        GameOver screen = StepToGameOver();
        // Star and unlock keys are the constant prefix followed by the scene name, for example
        // "Level_1_1" for Training level 1.
        Console.WriteLine("Training level 1: " + screen.resultText.text + ", stars " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_1")
            + ", coins " + coinsBefore + " -> " + ScoreManager.GetCoinBalance() + " (earned " + screen.coinsText.text + ")"
            + ", level 2 unlocked: " + (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_2") == 1));
        Console.WriteLine("GameOver screen stars: " + screen.stars.Count(s => s.activeSelf) + ", double coins offered: " + screen.doubleCoinsButton.activeSelf
            + ", rate prompt: " + screen.appRaterPopup.activeSelf);

        // Hides a rating prompt left over from level 1, so the prompt state printed after level 5
        // reflects that level alone.
        screen.RateLater();
        // Level 5 is a multiple of 5 and below 20, so a win sets CarUnlockPopUpNumber to 5 / 5 = 1
        // and loads both popup scenes additively.
        gm = StartLevel(GameModePF.TRAINING, 5);
        Tap();
        DriveInto(gm.allParkings[0]);
        screen = StepToGameOver();
        // One more frame lets the additive popup loads queued by GameOver.Start finish, so
        // isLoaded reports them and OnSceneLoaded builds their objects.
        EngineHost.Step();
        Console.WriteLine("Training level 5: " + screen.resultText.text + ", popups raised: "
            + string.Join(", ", new[] { "CarUnlocked", "ChapterUnlocked" }.Where(popup => SceneManager.GetSceneByName(popup).isLoaded))
            + " (car " + RALVENIXGameConstants.CarUnlockPopUpNumber + ", missions level 1 unlocked: " + (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_1") == 1)
            + "), rate prompt: " + screen.appRaterPopup.activeSelf);
        // Unhooks the scene handler so later scene loads build nothing.
        Stop();
    }

    public static void RegisterCar(string name)
    {
        // The prefab starts inactive, so its components can be filled in before they wake.
        GameObject car = Inactive(name);
        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<VehicleControl>();
        Cars cars = car.AddComponent<Cars>();
        // The fire truck's own name is lower-case, as the garage's keys and checks read it.
        cars.carName = name == "FireTruck" ? "firetruck" : name;
        // Three identical upgrade steps, one per upgrade level the car record holds.
        cars.upgradeValues = Enumerable.Range(0, 3).Select(i => new CarUpdates { durability = 4, topSpeed = 1f, braking = 40, handling = 25 }).ToArray();
        // Paint must run before the collider line below, which reaches the body through cars.body.
        Paint(cars, Child<MeshRenderer>(car, "Body"));
        cars.steeringWheel = Child(car, "SteeringWheel").transform;
        cars.interiorPoint = Child(car, "InteriorPoint").transform;
        cars.interiorPoint2 = Child(car, "InteriorPoint2").transform;
        car.AddComponent<CustomPlayerController>();
        car.AddComponent<DisplayPointer>().pointingArrows = Child(car, "PointingArrows");
        Child<BoxCollider>(cars.body.gameObject, "Collider").tag = "Car";
        // Registered under the Resources path "CarsPrefab/<name>", using the prefab name rather
        // than the lower-case carName.
        EngineHost.RegisterPrefab("CarsPrefab/" + name, car);
    }

    /// <summary>The objects a level scene holds, the Game Manager first.</summary>
    public static GameManager BuildLevel(int level)
    {
        // Every part is built inactive and switched on only at the end, so the GameManager wakes
        // with its fields set and the HUD, car slot and camera already present.
        GameObject root = Inactive("Game Manager");
        root.AddComponent<AudioSource>();
        GameManager gm = root.AddComponent<GameManager>();
        gm.thisLevelNumber = level;
        gm.nextLevelNumber = level + 1;
        gm.CompanionSelect = new GameManager.characterSlect();
        gm.isRaining = rainy;
        if (rainy) new GameObject("Rain");
        gm.arrow = new GameObject("Arrow").transform;
        // Each spot takes its array index as its number, so the default single spot becomes
        // "Parking 0" at z = 12.
        gm.allParkings = spots.Select((position, i) => BuildSpot(i, position)).ToArray();
        UIManager ui = BuildHud();

        AllCarsContainer container = Inactive("AllCarsContainer").AddComponent<AllCarsContainer>();
        // The single car slot is a child at the container's origin.
        container.allCars = new[] { Child(container.gameObject, "Car Slot") };

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CarCameras>();
        Child<Compass>(camera, "Compass");

        root.SetActive(true);
        ui.gameObject.SetActive(true);
        container.gameObject.SetActive(true);
        // Only the first spot is activated; any further spots stay inactive.
        gm.allParkings[0].gameObject.SetActive(true);
        return gm;
    }

    public static MainParker BuildSpot(int number, Vector3 position)
    {
        GameObject spot = Inactive("Parking " + number);
        spot.transform.position = position;
        MainParker parker = spot.AddComponent<MainParker>();
        parker.myParkingNumber = number;
        parker.notificationText = "WELL PARKED!";
        parker.tickMark = Inactive("Tick " + number);
        parker.tickMark.AddComponent<TickmarkScript>();
        // The four child boxes carry the ParkCheck triggers that DriveInto messages.
        for (int i = 0; i < 4; i++) Child<BoxCollider>(spot, "Check " + i).gameObject.AddComponent<ParkCheck>();
        return parker;
    }

    public static UIManager BuildHud()
    {
        GameObject hud = Inactive("HUD");
        UIManager ui = hud.AddComponent<UIManager>();
        GameObject panel = ui.onScreenUIPanel = Child(hud, "OnScreenUI");
        // Panels created inactive stay hidden until the HUD shows them.
        ui.levelEndPanel = Child(hud, "LevelEnd", false);
        ui.notificationPanel = Child(hud, "Notification", false);
        ui.notificationText = Child<Text>(ui.notificationPanel, "Message");
        ui.instructorFace = Child<Image>(ui.notificationPanel, "Instructor");
        ui.happyFace = Face("Happy");
        ui.angryFace = Face("Angry");
        // With empty face arrays, UpdateCharacter's bounds check fails, so the Happy and Angry
        // sprites above are kept.
        ui.happyFaces = ui.angryFaces = new Sprite[0];
        ui.goodText = Child(hud, "Good", false);
        // Six bars; UpdateDamage shows bar i only while i is below currentDamage.
        ui.healthBars = Enumerable.Range(0, 6).Select(i => Child(panel, "Health " + i)).ToArray();
        ui.stars = Enumerable.Range(0, 3).Select(i => Child(panel, "Star " + i)).ToArray();
        ui.speedText = Child<Text>(panel, "Speed");
        ui.timer = Child<Text>(panel, "Timer");
        ui.steeringWheel = Child(panel, "SteeringWheel");
        ui.steering = ui.steeringWheel.AddComponent<Steering>();
        ui.buttonControls = Child(panel, "SteerButtons");
        ui.brakeButton = Child<Button>(panel, "Brake");
        ui.revivePanel = Child(hud, "Revive", false);
        ui.reviveVideoButton = Child(ui.revivePanel, "Video");
        ui.reviveCoinsText = Child<Text>(ui.revivePanel, "Coins");
        return ui;
    }

    public static Pause BuildPause()
    {
        GameObject root = Inactive("Pause");
        Pause pause = root.AddComponent<Pause>();
        pause.pausePanel = Child(root, "PausePanel", false);
        pause.pausePanelFreeDrive = Child(root, "PausePanelFreeDrive", false);
        pause.reallyWantToQuitPanel = Child(root, "Quit", false);
        pause.reallyWantToRestartPanel = Child(root, "Restart", false);
        pause.areYouSureQuitText = Child<Text>(root, "AreYouSure");
        pause.sensitivitySlider = Child<Slider>(root, "Sensitivity");
        // The slider range runs from 0 to the last index of the sensitivity table; a table of 5
        // entries gives 0 to 4.
        pause.sensitivitySlider.maxValue = RALVENIXGameConstants.sensitivity.Length - 1;
        pause.sfxSlider = Child<Slider>(root, "SFX");
        pause.musicSlider = Child<Slider>(root, "Music");
        // The sound and music sliders both run from 0 to 6.
        pause.sfxSlider.maxValue = pause.musicSlider.maxValue = 6f;
        pause.sensitivityValueText = Child<Text>(root, "SensitivityValue");
        pause.sfxValueText = Child<Text>(root, "SFXValue");
        pause.musicValueText = Child<Text>(root, "MusicValue");
        root.SetActive(true);
        return pause;
    }

    public static GameOver BuildGameOver()
    {
        GameObject root = Inactive("GameOver");
        GameOver screen = root.AddComponent<GameOver>();
        screen.appRaterPopup = Child(root, "AppRater", false);
        screen.FeedbackPanel = Child(root, "Feedback", false);
        screen.resultText = Child<Text>(root, "Result");
        screen.coinsText = Child<Text>(root, "Coins");
        screen.reasonText = Child<Text>(root, "Reason");
        // Three stars; GameOver.Start shows star i only while i is below the star count.
        screen.stars = Enumerable.Range(0, 3).Select(i => Child(root, "Star " + i)).ToArray();
        screen.doubleCoinsButton = Child(root, "DoubleCoins");
        root.SetActive(true);
        return screen;
    }

    public static NewCarUnlocked BuildCarUnlocked()
    {
        GameObject root = Inactive("CarUnlocked");
        NewCarUnlocked popup = root.AddComponent<NewCarUnlocked>();
        popup.popup1 = Child(root, "Popup1", false);
        popup.popup2 = Child(root, "Popup2", false);
        root.SetActive(true);
        return popup;
    }

    /// <summary>The car's body with its three material slots, and the five paints and no decals a car prefab holds.</summary>
    public static void Paint(Cars cars, MeshRenderer body)
    {
        cars.body = body;
        // Three material slots, all left empty.
        cars.body.materials = new Material[3];
        // The five paint materials are fresh, blank materials.
        cars.myMaterials = Enumerable.Range(0, 5).Select(i => new Material()).ToArray();
        cars.myDecalMaterials = new Material[0];
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        // With worldPositionStays false, the child keeps its local transform, so it sits at the
        // parent's origin.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // The child is active itself but stays inactive in the hierarchy while its parent is
        // inactive, so the added component does not wake early.
        return Child(parent, name).AddComponent<T>();
    }

    static Sprite Face(string name)
    {
        // A 1 by 1 blank texture cut as a whole sprite with its pivot at the corner.
        Sprite face = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        face.name = name;
        return face;
    }
}
