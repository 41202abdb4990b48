using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh PlayerPrefs folder, no objects left from another test, and helpers
/// to create what a scene would hold and to step frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "ds-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        Clear();
    }

    public virtual void Dispose()
    {
        Clear();
        Directory.Delete(dataPath, true);
    }

    static void Clear()
    {
        SceneManager.LoadScene("Empty");
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) UnityEngine.Object.Destroy(go);
        Time.timeScale = 1f;
    }

    protected static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>A component set up before it wakes, as a scene holds it.</summary>
    protected static T Make<T>(string name, Action<T> setup) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T part = go.AddComponent<T>();
        setup(part);
        go.SetActive(true);
        return part;
    }

    protected static void Step(int frames = 1, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < frames; i++) EngineHost.Step(deltaTime);
    }

    protected static void StepSeconds(float seconds, float deltaTime = 0.1f)
    {
        for (float t = 0; t < seconds; t += deltaTime) EngineHost.Step(deltaTime);
    }

    /// <summary>A tap as the engine delivers it, during a frame (the destroys and loads it asks for wait for the frame's end); steps that frame.</summary>
    protected static void Tap(MonoBehaviour owner, Action press)
    {
        owner.StartCoroutine(During(press));
        Step();
    }

    static System.Collections.IEnumerator During(Action press)
    {
        yield return null;
        press();
    }
}
