/*
 * Popup shown when a new chapter opens. Start logs it, and in missions mode marks the matching
 * chapter-two level as unlocked in player prefs, fills in the coin cost text and raises
 * letsTakeMissions, which each button clears. Later closes the popup and restores time, ViewNow
 * jumps into the unlocked level, and UnlockNow pays coins to open special ops.
 */
using System;
using System.Collections;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewChapterUnlocked : MonoBehaviour
{
	public bool isMissions;

	public Text coinsReqText;

	private void Start()
	{
		GAHelper.LogEvent("Chapter Unlock Popup - Shown", "Tapped");
		if (this.isMissions)
		{
			RALVENIXGameConstants.missionsUnlockedBlip = true;
			// Each fifth mission level opens the chapter-two level four numbers lower: level 5
			// unlocks Level_2_1, level 10 unlocks Level_2_6, and so on up to level 20 and
			// Level_2_16.
			if (GameManager.gameManager.thisLevelNumber == 5)
			{
				PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_1", 1);
			}
			if (GameManager.gameManager.thisLevelNumber == 10)
			{
				PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_6", 1);
			}
			if (GameManager.gameManager.thisLevelNumber == 15)
			{
				PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_11", 1);
			}
			if (GameManager.gameManager.thisLevelNumber == 20)
			{
				PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_16", 1);
			}
		}
		if (this.coinsReqText != null)
		{
			this.coinsReqText.text = "UNLOCK THIS MODE WITH " + RALVENIXGameConstants.UnlockChallenges_Coins.ToString() + " COINS.";
		}
		RALVENIXGameConstants.letsTakeMissions = true;
	}

	private void Update()
	{
	}

	public void Later()
	{
		RALVENIXGameConstants.letsTakeMissions = false;
		GAHelper.LogEvent("Chapter Unlock Popup - Later", "Tapped");
		Time.timeScale = 1f;
		Destroy(gameObject);
	}

	public void ViewNow()
	{
		GAHelper.LogEvent("Chapter Unlock Popup - View Now", "Tapped");
		RALVENIXGameConstants.letsTakeMissions = false;
		// Uses the same level mapping as Start; any other level or mode does nothing beyond the
		// log and the flag reset.
		if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS && GameManager.gameManager.thisLevelNumber == 5)
		{
			Application.LoadLevelAdditive("Loading");
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
			StartCoroutine("StartSceneCo", "Level_2_1");
		}
		else if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS && GameManager.gameManager.thisLevelNumber == 10)
		{
			Application.LoadLevelAdditive("Loading");
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
			StartCoroutine("StartSceneCo", "Level_2_6");
		}
		else if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS && GameManager.gameManager.thisLevelNumber == 15)
		{
			Application.LoadLevelAdditive("Loading");
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
			StartCoroutine("StartSceneCo", "Level_2_11");
		}
		else if (RALVENIXGameConstants.gameModePF == GameModePF.MISSIONS && GameManager.gameManager.thisLevelNumber == 20)
		{
			Application.LoadLevelAdditive("Loading");
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			RALVENIXGameConstants.gameModePF = GameModePF.CHALLENGE;
			StartCoroutine("StartSceneCo", "Level_2_16");
		}
	}

	private IEnumerator StartSceneCo(string levelno)
	{
		// Range with int bounds excludes 2, so this gives 0 or 1, an even choice between the day
		// and dusk base scenes.
		int randomScenario = UnityEngine.Random.Range(0, 2);
		// A realtime wait still elapses while timeScale is 0.
		yield return new WaitForSecondsRealtime(0.1f);
		if (randomScenario == 0)
		{
			SceneManager.LoadScene("roadsigns");
		}
		else
		{
			SceneManager.LoadScene("roadsigns_dusk");
		}
		// The base scene replaces everything in single mode first, and then the level is added on
		// top of it.
		SceneManager.LoadScene(levelno, LoadSceneMode.Additive);
	}

	public void UnlockNow()
	{
		// Subtracts the cost from the current balance; for example, a balance of 500 with a cost
		// of 300 leaves 200.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockChallenges_Coins);
		RALVENIXGameConstants.TotalCreditsUsed += RALVENIXGameConstants.UnlockChallenges_Coins;
		GAHelper.LogEvent("Total Credits Used ", "Coins", RALVENIXGameConstants.TotalCreditsUsed.ToString(), 1);
		GAHelper.LogEvent("Unlock SO ", RALVENIXGameConstants.LastUnlockedLevel, RALVENIXGameConstants.UnlockChallenges_Coins.ToString(), 1);
		P31Prefs.setBool("IsChallengeUnlocked", true);
		PlayerPrefs.Save();
		RALVENIXGameConstants.gameModePF = GameModePF.SPECIAL_OPS;
		SceneManager.LoadScene("LevelSelect_SpecialOps");
	}
}
