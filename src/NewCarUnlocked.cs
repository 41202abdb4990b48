/*
 * Controls a car unlock or upgrade popup. It keeps a single static instance, logs that the popup
 * was shown, and turns on one of two layouts according to GameConstants.popupNumber. OK logs a
 * "later" choice, restores normal time scale and removes the popup. TryNow flags that the player
 * came from the popup and loads the Garage scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewCarUnlocked : MonoBehaviour
{
	public Text notificationText;
	public Image notificationImage;
	public Text subHeader;
	public Image carImage;

	public static NewCarUnlocked instance;

	public GameObject freeDriveImage;

	public GameObject popup1;
	public GameObject popup2;

	public bool CarUnlockPopUpActive = false, isUpgradePopUp;
	
	private void Awake ()
	{
		// The first instance claims the static slot, and any later instance destroys its own
		// object.
		if( instance == null)
		{
			instance = this;
		}
		else if( instance != this )
		{
			Destroy(this.gameObject);
		}	

		// This flag is set even on a duplicate that is being destroyed.
		CarUnlockPopUpActive = true;
	}

	void Start()
	{	
		if (isUpgradePopUp) {
			GAHelper.LogEvent ("Car upgrade Popup - Shown", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString (), 1);
		} else {
			GAHelper.LogEvent ("Car Unlock Popup - Shown", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString (), 1);
		}

		if (GameConstants.popupNumber == 1) {
			popup1.SetActive (true);
		} else if (GameConstants.popupNumber == 2) {
			popup2.SetActive (true);
		}
	}
	
	public void OK()
	{
		GAHelper.LogEvent ("Car Unlock Popup - Later", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString (), 1);
		GAHelper.LogEvent ("Car Popup Later", (RALVENIXGameConstants.takeToCarDirectly + 1).ToString(), RALVENIXGameConstants.LastUnlockedLevel);

		// Sets time scale back to 1 before the popup is removed, so the game runs at normal speed.
		Time.timeScale = 1;
		GameObject.Destroy(this.gameObject);
		RALVENIXGameConstants.CarUnlockBlip = true;	


	}

	public void TryNow()
	{	
		GAHelper.LogEvent ("Car Unlock Popup - View Now", "GamePlayCount", RALVENIXGameConstants.GamePlayCounter.ToString (), 1);
		GAHelper.LogEvent ("Car Popup Drive Now", (RALVENIXGameConstants.takeToCarDirectly + 1).ToString(), RALVENIXGameConstants.LastUnlockedLevel);

		GameConstants.comingFromCarUnlockPopUp = true;
		RALVENIXGameConstants.CarUnlockBlip = true;		
		// Copies CarUnlockPopUpNumber into Last_Current_Index before the scene load, so the value
		// is held in static state across the load.
		RALVENIXGameConstants.Last_Current_Index = RALVENIXGameConstants.CarUnlockPopUpNumber;
		SceneManager.LoadScene ("Garage");
	}

	IEnumerator StartLevelDelayedMain()
	{
		yield return new WaitForSeconds(0.01f);
		Application.LoadLevelAsync(0);
	}

	public void Home()
	{
	}

}
