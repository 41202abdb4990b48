/*
 * Gate trigger that swaps additive city scenes when the car passes through. On entry it schedules
 * LoadCity one second later, which unloads levelToUnload and additively loads levelToLoad, each
 * only if that scene's loaded state calls for it and its name is non-empty. If the target is not
 * loaded yet, a Loader scene is shown from 0.3 s to about 1.8 s after entry. Start picks the
 * warning messages based on the companion choice.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CityGate : MonoBehaviour
{
	public bool isTriggered;

	public bool isTrigger;

	public bool instantGameOver;

	public string levelToLoad;

	public string levelToUnload;

	private bool tunnelLoaded;

	public string msg1;

	public string msg2;

	private Image loader;

	private string[] texts = new string[] { "Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt." };

	public bool used;

	public string commonSceneName;

	private void LoadCity()
	{
		if (this.GetLoadedSceneByName(this.levelToUnload) && this.levelToUnload != string.Empty)
		{
			SceneManager.UnloadScene(this.levelToUnload);
		}
		if (!this.GetLoadedSceneByName(this.levelToLoad) && this.levelToLoad != string.Empty)
		{
			Application.LoadLevelAdditive(this.levelToLoad);
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			Invoke("LoadCity", 1f);
			if (!this.GetLoadedSceneByName(this.levelToLoad) && this.levelToLoad != string.Empty)
			{
				Invoke("StartAnime", 0.3f);
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car" && this.isTrigger)
		{
			// A child trigger clears the flag on its parent gate instead of its own.
			transform.parent.GetComponent<CityGate>().isTriggered = false;
		}
		if (col.gameObject.tag == "Car" && !this.isTrigger)
		{
			this.isTriggered = false;
		}
	}

	/// <summary>
	/// Scans the loaded scenes in order, returns true on the first name match and false when none
	/// of the sceneCount scenes match.
	/// </summary>
	public bool GetLoadedSceneByName(string name)
	{
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			if (SceneManager.GetSceneAt(i).name == name)
			{
				return true;
			}
		}
		return false;
	}

	private void StartAnime()
	{
		if (!this.GetLoadedSceneByName("Loader"))
		{
			Application.LoadLevelAdditive("Loader");
		}
		Invoke("StopAnime", 1.5f);
	}

	private void StopAnime()
	{
		if (this.GetLoadedSceneByName("Loader"))
		{
			SceneManager.UnloadScene("Loader");
		}
	}

	private void Start()
	{
		if (GameManager.gameManager != null)
		{
			if (GameManager.gameManager.CompanionSelect.justin)
			{
				this.msg1 = "Watch it! You’ll lose a life if you don’t follow the road sign.";
				this.msg2 = "Careful! You’re down to last life.";
			}
			else
			{
				this.msg1 = this.texts[UnityEngine.Random.Range(0, this.texts.Length)];
				this.msg2 = "Careful! You’re down to last life.";
			}
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.H))
		{
			SceneManager.UnloadScene("roadsignsnight");
			SceneManager.SetActiveScene(SceneManager.GetSceneByName(this.levelToLoad));
		}
		// Four simultaneous touches force LoadCity once; tunnelLoaded stops it from repeating
		// every frame while the touches are held.
		if (!this.tunnelLoaded && Input.touchCount == 4)
		{
			this.LoadCity();
			this.tunnelLoaded = true;
		}
	}
}
