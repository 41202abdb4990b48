// Stand-in for the Unity engine: Application, Time, Debug, Screen and Caching. Settings come from
// environment variables: UNITY_PERSISTENT_DATA_PATH (the folder for PlayerPrefs and saved files) and
// UNITY_INTERNET_REACHABILITY (NotReachable by default, so nothing goes online unless a run asks).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Stand-in record of the addresses OpenURL was asked to open (nothing is opened).</summary>
        public static readonly List<string> openedURLs = new List<string>();

        static string createdPath;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingSchool");
                if (path != createdPath) Directory.CreateDirectory(createdPath = path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                NetworkReachability value;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABILITY"), out value) ? value : NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// Fixed values: platform is always Android and isEditor always false, unlike the engine,
        /// where both describe the running build.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        /// <summary>
        /// Does nothing here, while the engine closes the player (the editor ignores it).
        /// </summary>
        public static void Quit() { }

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
        public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive); }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.Error.WriteLine(type == LogType.Log ? message : type + ": " + message);
            if (logMessageReceived != null) logMessageReceived(message, stackTrace, type);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup grows only by the delta handed to Advance, not by the wall clock
        /// the engine reads, so it stands still between frames.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Application.Log(Convert.ToString(message), "", LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Application.Log(Convert.ToString(message), "", LogType.Warning); }
        public static void LogError(object message) { Application.Log(Convert.ToString(message), "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>The screen's dots per inch; a host sets it as it sets the size.</summary>
        public static float dpi { get; set; } = 320f;
        public static bool fullScreen = true;
        public static int sleepTimeout;

        /// <summary>
        /// Width, height and fullScreen change at once here; the engine applies a resolution switch
        /// only when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}
