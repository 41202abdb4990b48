// The host's part for the first screen: it creates the persistent managers that screen holds,
// steps frames and prints what they did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class FirstScreen
{
    public static void CreateManagers()
    {
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("Profile").AddComponent<Profile>();
    }

    public static void Run()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "ChapterSelect") CreateManagers();
        };
        SceneManager.LoadScene("ChapterSelect");
        for (int i = 0; i < 60 * 25; i++) EngineHost.Step(1f / 60f);
        SceneManager.LoadScene("ChapterSelect");
        EngineHost.Step();

        Console.WriteLine("Managers after a second load of ChapterSelect: AudioManager " + UnityEngine.Object.FindObjectsOfType<AudioManager>().Length
            + ", Profile " + UnityEngine.Object.FindObjectsOfType<Profile>().Length);
        Console.WriteLine("Profile: time spent " + Profile.TimeSpent + " s, player " + Profile.UserName);
    }
}
