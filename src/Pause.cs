/*
 * Pause screen controller that lives in its own Pause scene. Awake registers the static instance,
 * shows the free-drive or normal panel, and loads sensitivity, sfx and music into the sliders.
 * Home and LevelSelect both open the quit confirmation and differ only in OnClickedLevelHome,
 * which Yes reads to choose between chapter select and level select. Restart has its own
 * confirmation. Resume and OpenSettings unload the Pause scene and restore time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
	public GameObject reallyWantToQuitPanel;

	public GameObject reallyWantToRestartPanel;

	public static bool inPause;

	public Text areYouSureQuitText;

	public GameObject pausePanel;

	public GameObject pausePanelFreeDrive;

	public string[] quitTextOptions = new string[] { string.Empty, string.Empty };

	public bool OnClickedLevelHome;

	public Slider sensitivitySlider;

	public Text sensitivityValueText;

	public Text sfxValueText;

	public Text musicValueText;

	public Slider sfxSlider;

	public Slider musicSlider;

	public static Pause pause;

	private void Awake()
	{
		pause = this;
		inPause = true;
		if (GameManager.gameManager.isFreeMode)
		{
			this.pausePanelFreeDrive.SetActive(true);
		}
		else
		{
			this.pausePanel.SetActive(true);
		}
		// Sensitivity is stored per car under "sensitivity" plus the current car name, defaults to
		// 1, and is cast to int, so 2.7 becomes 2.
		RALVENIXGameConstants.tiltSensitivity = (int)PlayerPrefs.GetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), 1f);
		this.sensitivitySlider.GetComponent<Slider>().value = RALVENIXGameConstants.tiltSensitivity;
		this.sensitivityValueText.text = RALVENIXGameConstants.tiltSensitivity.ToString();
		this.sfxSlider.value = RALVENIXGameConstants.sfx;
		this.musicSlider.value = RALVENIXGameConstants.music;
		this.sfxValueText.text = this.sfxSlider.value.ToString();
		this.musicValueText.text = this.musicSlider.value.ToString();
	}

	public void ChangeSensitivity()
	{
		// The slider value is truncated the same way before saving, so the stored and shown values
		// stay in step.
		RALVENIXGameConstants.tiltSensitivity = (int)this.sensitivitySlider.value;
		PlayerPrefs.SetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.tiltSensitivity);
		PlayerPrefs.Save();
		GAHelper.LogEvent("Tilt Sensitivity", "Tapped");
		GAHelper.LogEvent("Sensitivity", "Tapped");
		this.sensitivityValueText.text = RALVENIXGameConstants.tiltSensitivity.ToString();
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Returns true when any loaded scene has this name.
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

	public void Home()
	{
		this.pausePanel.SetActive(false);
		this.reallyWantToQuitPanel.SetActive(true);
		print("here");
		// Set only here and cleared by No and Yes, so LevelSelect reaches the level-select branch
		// of Yes.
		this.OnClickedLevelHome = true;
	}

	public void LevelSelect()
	{
		this.pausePanel.SetActive(false);
		this.reallyWantToQuitPanel.SetActive(true);
	}

	public void No()
	{
		// Returns from the quit confirmation and clears the home choice.
		this.pausePanel.SetActive(true);
		this.reallyWantToQuitPanel.SetActive(false);
		this.OnClickedLevelHome = false;
		// Ends with exactly one of the two pause panels active, matching the mode.
		if (GameManager.gameManager.isFreeMode)
		{
			this.pausePanelFreeDrive.SetActive(true);
			this.pausePanel.SetActive(false);
			return;
		}
		this.pausePanelFreeDrive.SetActive(false);
		this.pausePanel.SetActive(true);
	}

	public void OpenSettings()
	{
		Dictionary<string, string> strs = new Dictionary<string, string>()
		{
			{ "Property", "Pause Screen" }
		};
		Application.LoadLevelAdditive("Settings");
		UIManager.ui.onScreenUIPanel.SetActive(false);
		// The Settings scene is added before this scene unloads, and time restarts only if the
		// Pause scene was actually loaded.
		if (this.GetLoadedSceneByName("Pause"))
		{
			SceneManager.UnloadScene("Pause");
			Time.timeScale = 1f;
		}
	}

	public void Restart()
	{
		this.pausePanel.SetActive(false);
		this.reallyWantToRestartPanel.SetActive(true);
	}

	public void RestartNo()
	{
		this.pausePanel.SetActive(true);
		this.reallyWantToRestartPanel.SetActive(false);
		if (GameManager.gameManager.isFreeMode)
		{
			this.pausePanelFreeDrive.SetActive(true);
			this.pausePanel.SetActive(false);
			return;
		}
		this.pausePanelFreeDrive.SetActive(false);
		this.pausePanel.SetActive(true);
	}

	public void RestartYes()
	{
		if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS)
		{
			GAHelper.LogEvent("Chapter 1 Replay Level " + GameManager.gameManager.thisLevelNumber, "Tapped");
		}
		else if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
		{
			GAHelper.LogEvent("Chapter 2 Replay Level " + GameManager.gameManager.thisLevelNumber, "Tapped");
		}
		// Replay events are logged per chapter before restarting; free drive uses its own restart
		// path.
		if (!GameManager.gameManager.isFreeMode)
		{
			LevelDataManager.instance.RestartLevel(GameManager.gameManager.thisLevelNumber);
		}
		else
		{
			LevelDataManager.instance.RestartFreeDrive();
		}
	}

	public void Resume()
	{
		UIManager.IsEscapePause = false;
		// Time, the on-screen UI and the pause flags are restored before the scene holding this
		// script unloads.
		Time.timeScale = 1f;
		UIManager.ui.onScreenUIPanel.SetActive(true);
		SceneManager.UnloadScene("Pause");
		inPause = false;
	}

	public void UpdateMusic()
	{
		RALVENIXGameConstants.music = this.musicSlider.value;
		// The shared volume is set first, then each live music component refreshes from it; an
		// empty array skips the loop.
		ControlMusic[] controlMusicArray = UnityEngine.Object.FindObjectsOfType<ControlMusic>();
		if (controlMusicArray.Length > 0)
		{
			for (int i = 0; i < controlMusicArray.Length; i++)
			{
				controlMusicArray[i].UpdateVolume();
			}
		}
		this.musicValueText.text = this.musicSlider.value.ToString();
	}

	public void UpdateSFX()
	{
		// As with music, the shared sfx value is set before each ControlSFX refreshes.
		RALVENIXGameConstants.sfx = this.sfxSlider.value;
		ControlSFX[] controlSFXArray = UnityEngine.Object.FindObjectsOfType<ControlSFX>();
		if (controlSFXArray.Length > 0)
		{
			for (int i = 0; i < controlSFXArray.Length; i++)
			{
				controlSFXArray[i].UpdateVolume();
			}
		}
		this.sfxValueText.text = this.sfxSlider.value.ToString();
	}

	private void Update()
	{
		// Escape first backs out of an open confirmation to the pause panel. Only when none is
		// open, and the pause came from Escape, does it resume.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.reallyWantToQuitPanel.activeSelf || this.reallyWantToRestartPanel.activeSelf)
			{
				this.reallyWantToQuitPanel.SetActive(false);
				this.reallyWantToRestartPanel.SetActive(false);
				if (GameManager.gameManager.isFreeMode)
				{
					this.pausePanelFreeDrive.SetActive(true);
					this.pausePanel.SetActive(false);
					return;
				}
				this.pausePanelFreeDrive.SetActive(false);
				this.pausePanel.SetActive(true);
			}
			else if (UIManager.IsEscapePause)
			{
				this.Resume();
				UIManager.IsEscapePause = false;
			}
		}
	}

	public void Yes()
	{
		Dictionary<string, string> strs = new Dictionary<string, string>()
		{
			{ "Property", "Pause Screen" }
		};
		Time.timeScale = 1f;
		// The home flag wins: it resets the mode and goes to chapter select. Otherwise the
		// level-select scene follows the current mode, and any other mode loads nothing.
		if (this.OnClickedLevelHome)
		{
			this.OnClickedLevelHome = false;
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			RALVENIXGameConstants.gameModePF = GameModePF.GAME_MODE_NONE;
			RALVENIXAdHelper.CheckForInterstitial();
			SceneManager.LoadScene("ChapterSelect");
			return;
		}
		GAHelper.LogEvent("Select Levels", "Source", "Pause screen");
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
		RALVENIXAdHelper.CheckForInterstitial();
		if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS)
		{
			SceneManager.LoadScene("LevelSelect");
			return;
		}
		if (RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE)
		{
			SceneManager.LoadScene("LevelSelect_Challenge");
			return;
		}
		if (RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS)
		{
			SceneManager.LoadScene("LevelSelect_SpecialOps");
		}
	}

	public void Garage() {
		RALVENIXGameConstants.gameState = GameStates.GARAGE;
		SceneManager.LoadScene("Garage");
	}
}
