/*
 * Keeps one persistent loading overlay. It loads a scene asynchronously by name, shows its
 * children while loading and writes the progress as a percentage into loadingPercent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public static Loading load = null;
    public Text loadingPercent;

    void Awake()
    {
        if (load == null)
        {
            DontDestroyOnLoad(gameObject);
            load = this;
        }
        else if (load != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void LoadLevelWithPercentage(string level)
    {
        StartCoroutine("LoadLevelWithPercentageInternal", level);
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Progress runs from 0 to 1, so 0.45 displays as 45. The text refreshes once per frame until
    /// the load completes, and then the children are hidden again.
    /// </summary>
    IEnumerator LoadLevelWithPercentageInternal(string levelName)
    {
        AsyncOperation async = Application.LoadLevelAsync(levelName);
        loadingPercent.text = (async.progress * 100).ToString();

        while (!async.isDone)
        {
            yield return null;
            loadingPercent.text = (async.progress * 100).ToString();
        }
        Debug.Log("Loading complete");
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
