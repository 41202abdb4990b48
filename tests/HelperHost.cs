using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the first-screen tests: the host's runtime set-up (FirstScreen), a record of the exceptions
/// the engine caught, and helpers that build a screen's component with its scene references.
/// </summary>
public abstract class HostTest : GameTest
{
    protected readonly List<string> exceptions = new List<string>();
    readonly List<UnityEngine.Events.UnityAction<Scene, LoadSceneMode>> unhook = new List<UnityEngine.Events.UnityAction<Scene, LoadSceneMode>>();
    readonly Application.LogCallback onLog;

    protected HostTest()
    {
        FirstScreen.PointAtServer();
        RALVENIXGameConstants.isLevelDynamicDataLoaded = false;
        onLog = (message, stack, type) => { if (type == LogType.Exception) exceptions.Add(message); };
        Application.logMessageReceived += onLog;
    }

    public override void Dispose()
    {
        Application.logMessageReceived -= onLog;
        foreach (var handler in unhook) SceneManager.sceneLoaded -= handler;
        RALVENIXGameConstants.gameModePF = GameModePF.GAME_MODE_NONE;
        Pause.inPause = false;
        LanleRex.DailyRewardsInterface.currentDay = 0;
        base.Dispose();
    }

    protected static void Online()
    {
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
    }

    /// <summary>Creates T as a scene holds it: every unset UI, GameObject (a hidden panel) or Sprite
    /// reference it declares points at a child object; setup runs before it wakes (asleep: it stays
    /// inactive).</summary>
    protected static T Build<T>(Action<T> setup = null, bool asleep = false) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(Sprite)) f.SetValue(c, Sprite.Create(new Texture2D(2, 2) { name = f.Name }, new Rect(0, 0, 2, 2), Vector2.zero));
                else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(go, f.Name, false));
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && (f.FieldType.Namespace ?? "").StartsWith("UnityEngine"))
                    f.SetValue(c, Child(go, f.Name).AddComponent(f.FieldType));
            }
        setup?.Invoke(c);
        go.SetActive(!asleep);
        return c;
    }

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>The level a popup or panel shows over, asleep: only what the test sets is read.</summary>
    protected static GameManager Level(int number)
    {
        var go = new GameObject("GameManager", typeof(AudioSource));
        go.SetActive(false);
        GameManager.gameManager = go.AddComponent<GameManager>();
        GameManager.gameManager.thisLevelNumber = number;
        return GameManager.gameManager;
    }

    /// <summary>Creates the objects of each scene named here when it loads, as the host does.</summary>
    protected void OnSceneLoaded(string scene, Action create)
    {
        UnityEngine.Events.UnityAction<Scene, LoadSceneMode> handler = (s, mode) => { if (s.name == scene) create(); };
        SceneManager.sceneLoaded += handler;
        unhook.Add(handler);
    }

    protected static void StepUntil(Func<bool> done) { FirstScreen.StepUntil(done); }

    protected static void Escape()
    {
        Input.SetKey(KeyCode.Escape, true);
        Step();
        Input.SetKey(KeyCode.Escape, false);
    }
}
