// The start: the host's part only. It points PlayerPrefs at a folder of its own, creates the first
// screen's persistent managers, steps frames and prints what the game did.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "driving-school-start");
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Console.WriteLine("PlayerPrefs folder: " + Application.persistentDataPath);

        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "ChapterSelect")
            {
                new GameObject("AudioManager").AddComponent<AudioManager>();
                new GameObject("Profile").AddComponent<Profile>();
            }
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
