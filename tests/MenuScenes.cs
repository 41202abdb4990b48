/*
 * Supplies the shared setup for menu tests. The constructor records static settings, hooks scene
 * loading, creates the persistent managers and registers four car prefabs under CarsPrefab paths.
 * Whenever a named menu scene loads, Build creates its controller, and Wire fills each empty UI
 * field by reflection with a fresh child object, so menu code finds real objects to touch. Dispose
 * unhooks the loader and puts back the recorded statics, the audio volume, reachability and the
 * IAP answer before the base cleanup runs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Base of the menu tests, a host: the first screen's persistent managers, the four car prefabs, and
/// each menu scene's objects created when the game loads that scene.
/// </summary>
public abstract class MenuTest : GameTest
{
    // Static game state the menus change, put back for the tests that follow.
    readonly GameModePF mode = RALVENIXGameConstants.gameModePF;
    readonly int tilt = RALVENIXGameConstants.tiltSensitivity;
    readonly bool revive = GameConstants.isReviveOn;

    protected MenuTest()
    {
        // The hook is attached first, so every scene a test loads is filled in by Build.
        SceneManager.sceneLoaded += Build;
        // The audio manager gets an empty background clip list, so it has no clip to play.
        Make<AudioManager>("AudioManager", a => a.BGAudio = new AudioClip[0]);
        new GameObject("CarProperties").AddComponent<CarProperties>();
        new GameObject("LevelDataManager").AddComponent<LevelDataManager>();
        // The garage-drive manager's level list, one record per LevelCars entry, as its scene holds it.
        Make<GarageDriveManager>("GarageDriveManager", g => g.levels = GarageDriveManager.LevelCars.Select(c => new GarageDriveManager.LevelData()).ToList());
        // The fire truck's prefab name and saved-car name is FireTruck, while its carName, which
        // the tests read, is firetruck.
        Car("FireTruck", "firetruck", RALVENIXGameConstants.AllVehicleTypes.FIRE_TRUCK);
        Car("Ambulance", "Ambulance", RALVENIXGameConstants.AllVehicleTypes.AMBULANCE);
        Car("Dodge_Charger_Police", "Dodge_Charger_Police", RALVENIXGameConstants.AllVehicleTypes.POLICE_CAR);
        Car("GazTiger", "GazTiger", RALVENIXGameConstants.AllVehicleTypes.SWAT);
    }

    public override void Dispose()
    {
        // Unhooking stops Build from running on scenes loaded by later tests.
        SceneManager.sceneLoaded -= Build;
        Prime31.IAP.answerPaid = false;
        AudioListener.volume = 1f;
        RALVENIXGameConstants.gameModePF = mode;
        RALVENIXGameConstants.tiltSensitivity = tilt;
        GameConstants.isReviveOn = revive;
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        base.Dispose();
    }

    protected static void Online() { Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork"); }

    protected static void Coins(int coins) { PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, coins); }

    /// <summary>
    /// IsValid holds for any loaded scene, so this also sees scenes opened beside the active one,
    /// such as Loading or Store.
    /// </summary>
    protected static bool Loaded(string scene) { return SceneManager.GetSceneByName(scene).IsValid(); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>A car prefab as Resources holds it: controller, body with five paints, steering wheel, three upgrade steps.</summary>
    static void Car(string name, string carName, RALVENIXGameConstants.AllVehicleTypes type)
    {
        var go = new GameObject(name);
        // The template is inactive, so Unity does not wake its components while it only serves as
        // a prefab.
        go.SetActive(false);
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<VehicleControl>();
        var car = go.AddComponent<Cars>();
        car.carName = carName;
        car.thisVehicle = type;
        PlayLevel.Paint(car, go.AddComponent<MeshRenderer>());
        car.steeringWheel = new GameObject("Wheel").transform;
        car.steeringWheel.SetParent(go.transform, false);
        // The three upgrade steps have durability 3, 4 and 5 and durability bars 2, 3 and 4.
        car.upgradeValues = Enumerable.Range(0, 3).Select(i => new CarUpdates { durability = 3 + i, durabilityBar = 2 + i, topSpeed = 1f }).ToArray();
        EngineHost.RegisterPrefab("CarsPrefab/" + name, go);
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // Scenes not named here get nothing built.
        switch (scene.name)
        {
            case "ChapterSelect":
                Make<ChapterSelect>("ChapterSelect", c => Wire(c));
                break;
            case "LevelSelect":
            case "LevelSelect_Challenge":
            case "LevelSelect_SpecialOps":
                // Builds four buttons named 1 to 4, the names the level-select tests sort by, each
                // starting with all three stars on the noStar sprite.
                for (int n = 1; n <= 4; n++)
                {
                    var go = new GameObject(n.ToString(), typeof(Image), typeof(Button), typeof(Animator));
                    var level = Wire(go.AddComponent<SelectLevelButtons>());
                    level.star1.sprite = level.star2.sprite = level.star3.sprite = level.noStar;
                }
                break;
            case "Garage":
                new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
                var garage = Make<BaseGarage>("BaseGarage", c => Wire(c));
                // The upgrade cost label is moved under a Button object, so a test can read that
                // button's interactable flag through the label's parent.
                garage.upgradeCostText.transform.SetParent(new GameObject("UpgradeButton", typeof(Button)).transform, false);
                // Wire creates bare sliders, so their ranges and change listeners are set here by
                // hand.
                garage.ColorSlider.maxValue = 5f;
                garage.ColorSlider.onValueChanged.AddListener(v => garage.ColorSliderValueChange());
                break;
            case "Store":
                Make<Store>("Store", c => Wire(c));
                break;
            case "Settings":
                var settings = Make<Settings>("Settings", c => Wire(c));
                settings.sfxSlider.maxValue = settings.musicSlider.maxValue = 6f;
                settings.tiltSensitivitySlider.maxValue = 11f;
                settings.sfxSlider.onValueChanged.AddListener(v => settings.UpdateSFX());
                settings.musicSlider.onValueChanged.AddListener(v => settings.UpdateMusic());
                settings.volumeController.onValueChanged.AddListener(v => settings.ChangeAudioVolume());
                settings.tiltSensitivitySlider.onValueChanged.AddListener(v => settings.ChangeSensitivity());
                settings.flipControlsToggle.onValueChanged.AddListener(v => settings.FlipControls());
                break;
        }
    }

    /// <summary>
    /// Gives each unset inspector field of a UI kind (object, transform, UI component, sprite, or an array
    /// of them, six long) its own child object named after the field; buttons carry an image and a label.
    /// </summary>
    protected static T Wire<T>(T owner) where T : Component
    {
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Skips types that are not UI parts, hidden fields, and single fields that are already
            // set; array fields are always replaced.
            if (!Part(t) || f.IsDefined(typeof(HideInInspector)) || (f.GetValue(owner) != null && !f.FieldType.IsArray)) continue;
            if (!f.FieldType.IsArray) { f.SetValue(owner, New(owner.transform, f.Name, t)); continue; }
            // For example, a GameObject[] field named stars gets six children, stars0 to stars5.
            Array parts = Array.CreateInstance(t, 6);
            for (int i = 0; i < 6; i++) parts.SetValue(New(owner.transform, f.Name + i, t), i);
            f.SetValue(owner, parts);
        }
        return owner;
    }

    static bool Part(Type t)
    {
        // UI components are recognised by the UnityEngine.UI namespace, so Button, Text, Slider,
        // Image and Toggle all qualify.
        return t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(Sprite)
            || (typeof(Component).IsAssignableFrom(t) && t.Namespace == "UnityEngine.UI");
    }

    static object New(Transform parent, string name, Type t)
    {
        if (t == typeof(Sprite))
        {
            // A sprite is an asset, not a scene object, so it is made from a 1x1 texture and named
            // after the field instead of becoming a child.
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }
        var go = new GameObject(name, t == typeof(RectTransform) ? new[] { typeof(RectTransform) } : new Type[0]);
        go.transform.SetParent(parent, false);
        // Plain objects, rect transforms and selectables get an Image as their visible graphic.
        if (t != typeof(Image) && (t == typeof(GameObject) || t == typeof(RectTransform) || typeof(Selectable).IsAssignableFrom(t))) go.AddComponent<Image>();
        // A Text child named Label lets tests read a button's caption, as the garage test does
        // with the select button.
        if (typeof(Selectable).IsAssignableFrom(t)) new GameObject("Label", typeof(Text)).transform.SetParent(go.transform, false);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
        // Any other UI type is added as a component on the new object, and that component is
        // returned.
        return go.AddComponent(t);
    }
}
