// The host's part for the first screen: it points the game's server link at the server stand-in,
// creates the persistent managers that screen holds, steps frames until the server's config and the
// level targets are in, and prints what the managers did.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class FirstScreen
{
    // RALVENIXDynamic comes first: LoadDynamicData downloads the level data from the links it stores.
    static readonly Type[] managers = {
        typeof(RALVENIXDynamic), typeof(LoadDynamicData), typeof(AudioManager), typeof(LevelDataManager),
        typeof(GarageDriveManager), typeof(Profile), typeof(AppraterManager), typeof(CarAndLevelUnlockManager),
        typeof(RALVENIXBackButtonHelper), typeof(RALVENIXAdHelper), typeof(DeviceSize), typeof(CarProperties),
        typeof(GameConstants)
    };

    /// <summary>Points RALVENIXGameConstants.dynamicDataLink at the setting GAME_SERVER_URL; when it is
    /// unset, starts the server stand-in and sets it to the stand-in's root document.</summary>
    public static void PointAtServer()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Start());
        RALVENIXGameConstants.dynamicDataLink = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
    }

    /// <summary>The persistent managers as the first scene holds them, with a main camera when the scene
    /// has none (DeviceSize reads it). Online, let RALVENIXDynamic store the server's links first
    /// (FetchConfig), or LoadDynamicData asks the hosts named in the code.</summary>
    public static void CreateManagers()
    {
        PointAtServer();
        if (Camera.main == null) new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        foreach (Type type in managers) new GameObject(type.Name).AddComponent(type);
        if (AudioManager.aud.BGAudio == null) AudioManager.aud.BGAudio = new[] { new AudioClip { name = "Menu" }, new AudioClip { name = "Drive" } };
        if (CarAndLevelUnlockManager.instance.carStats == null)
        {
            CarAndLevelUnlockManager.instance.carStats = new carUnlockStats[0];
            CarAndLevelUnlockManager.instance.minMaxStarForCars = new Vector3[0];
        }
    }

    /// <summary>Runs RALVENIXDynamic until it has stored the level-data links of the server it reads.</summary>
    public static void FetchConfig()
    {
        PointAtServer();
        new GameObject("RALVENIXDynamic").AddComponent<RALVENIXDynamic>();
        string server = RALVENIXGameConstants.dynamicDataLink.Substring(0, RALVENIXGameConstants.dynamicDataLink.LastIndexOf('/') + 1);
        StepUntil(() => RALVENIXGameConstants.CityDrivingDynamicLevelDataURL.StartsWith(server));
    }

    public static void StepUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(2);
        }
    }

    public static void Run()
    {
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "ChapterSelect") CreateManagers();
        };
        FetchConfig();
        SceneManager.LoadScene("ChapterSelect");
        StepUntil(() => RALVENIXGameConstants.isLevelDynamicDataLoaded);
        for (int i = 0; i < 60 * 21; i++) EngineHost.Step(1f / 60f);
        GarageDriveManager.instance.gameObject.SendMessage("OnApplicationPause", true);
        SceneManager.LoadScene("ChapterSelect");
        EngineHost.Step();

        Console.WriteLine("Server: " + RALVENIXGameConstants.dynamicDataLink);
        Console.WriteLine("Coins: " + Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0)
            + ", saved settings: interstitial every " + RALVENIXGameConstants.InterstitialTimer + " s, coin pack 1 " + RALVENIXGameConstants.CoinPack_1
            + ", revive " + RALVENIXGameConstants.Revive_Coins + " coins, daily reward day 1 " + RALVENIXGameConstants.GetDailyReward(0));
        Console.WriteLine("Level targets loaded: city_driving_star_1 of level 1 = " + PlayerPrefsX.GetIntArray("city_driving_star_1")[0]
            + ", challenge_time_1 of level 1 = " + PlayerPrefsX.GetIntArray("challenge_time_1")[0]
            + " (data version " + RALVENIXGameConstants.dynamicVersionCityDriving + ")");
        string records = Path.Combine(Application.persistentDataPath, "garageDrive.noo");
        Console.WriteLine("Level records: " + GarageDriveManager.instance.levels.Count + ", written to " + records + " (" + new FileInfo(records).Length + " bytes)");
        Console.WriteLine("Managers after a second load of ChapterSelect: " + UnityEngine.Object.FindObjectsOfType<GarageDriveManager>().Length
            + " GarageDriveManager, " + UnityEngine.Object.FindObjectsOfType<LoadDynamicData>().Length + " LoadDynamicData, "
            + UnityEngine.Object.FindObjectsOfType<RALVENIXDynamic>().Length + " RALVENIXDynamic");
        Console.WriteLine("Profile: time spent " + Profile.TimeSpent + " s, player " + Profile.UserName
            + "; device: " + DeviceSize.m_curAspectRatio + ", " + (DeviceSize.isPhone() ? "phone" : "tablet"));
    }
}
