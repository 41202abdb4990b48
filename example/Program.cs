// The start: the host's part only. It points PlayerPrefs at a folder of its own, runs the first
// screen, then plays a level, printing what the game did.
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "driving-school-start");
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Console.WriteLine("PlayerPrefs folder: " + Application.persistentDataPath);
        FirstScreen.Run();
        PlayLevel.Run();
    }
}
