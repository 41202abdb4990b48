/*
 * Handles the Escape key, which Unity also reports for the Android back button, for the whole game
 * from one object that persists across scenes. Each press runs through one priority chain. Overlay
 * flags in RALVENIXGameConstants are checked first, so an open daily reward, mission, car,
 * training, store or settings overlay is closed before any scene navigation. Only after that does
 * the active scene's name choose a popup to close or a scene to load. Most branches clear the flag
 * they act on before unloading or loading, so the next press falls through to the next layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class RALVENIXBackButtonHelper : MonoBehaviour {

	/// <summary>
	/// Set by the first copy to wake; any later copy compares against it and removes itself.
	/// </summary>
	private static RALVENIXBackButtonHelper instance = null;

	void Awake() {
		// Unity's bool conversion of an Object is false once that object has been destroyed, so a
		// new copy takes over if the old one is gone; otherwise the newcomer destroys its own
		// GameObject and returns before registering.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		// Kept alive across scene loads so back handling keeps working after every LoadScene call
		// below.
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
	}
	
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, and the chain is else-if, so one
		// press runs exactly one branch.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(RALVENIXGameConstants.isDailyRewardScreenOpen)
			{
				// The daily reward screen is a scene loaded beside the current one; unloading it
				// removes only that overlay and leaves the scene underneath in place.
				SceneManager.UnloadSceneAsync("DailyReward");
			}
			else if(RALVENIXGameConstants.letsTakeMissions)
			{
				RALVENIXGameConstants.letsTakeMissions = false;
				// The flag is cleared before the unload so a second press falls through to the
				// later branches instead of unloading again.
				SceneManager.UnloadScene("ChapterUnlocked");
			}
			else if(RALVENIXGameConstants.carRequired)
			{
				RALVENIXGameConstants.carRequired = false;
				// FindObjectOfType finds the popup's owner at the moment of the press, so
				// carRequired should only be set while such an object is loaded.
				UnityEngine.Object.FindObjectOfType<RequiredCar>().HideCarReqPopUp();
			}
			else if(RALVENIXGameConstants.CompleteTrainingFirst)
			{
				RALVENIXGameConstants.CompleteTrainingFirst = false;
				UnityEngine.Object.FindObjectOfType<CompleteTrainingFirst>().CloseCompleteTraining();
			}
			else if(RALVENIXGameConstants.isStoreLoaded && !RALVENIXGameConstants.SettingsOpen)
			{
				// This branch needs SettingsOpen to be false, so with settings open over the store
				// the next branch runs first: one press closes settings, a second closes the
				// store.
				RALVENIXGameConstants.isStoreLoaded = false;
				// Banner visibility after the store closes depends on the scene underneath: it is
				// hidden on ChapterSelect and Garage and shown on any other scene.
				if((SceneManager.GetActiveScene().name == "ChapterSelect") || (SceneManager.GetActiveScene().name == "Garage"))
					RALVENIXAdHelper.ToggleBanner(false);
				else
					RALVENIXAdHelper.ToggleBanner(true);
				SceneManager.UnloadScene("Store");
			}
			else if(RALVENIXGameConstants.SettingsOpen)
			{
				RALVENIXGameConstants.SettingsOpen = false;
				Settings.settings.GoBack();
			}
			else if(SceneManager.GetActiveScene().name == "ChapterSelect" && (!RALVENIXGameConstants.isStoreLoaded))
			{
				// Chapter select popups close one per press, in the order checked here; only when
				// none is open does back leave for the Intro scene.
				if(ChapterSelect._inst.missionsLockedPanel.activeInHierarchy){
					ChapterSelect._inst.HideMissionLockedPopup();
				}
				else if(ChapterSelect._inst.ChallengeUnLockedPopUp.activeInHierarchy){
					ChapterSelect._inst.ChallengeLaterUnlocked();
				}
				else if(ChapterSelect._inst.ChallengeCongratsPopUp.activeInHierarchy){
					ChapterSelect._inst.ChallengeLaterCongrats();
				}
				else if(ChapterSelect._inst.ChallengeLockedPopUp.activeInHierarchy){
					ChapterSelect._inst.ChallengeLaterLocked();
				}
				else if(ChapterSelect._inst.FreeDriveLockedPopUp.activeInHierarchy ||
				        ChapterSelect._inst.FreeDriveUnLockedPopUp.activeInHierarchy ||
				        ChapterSelect._inst.CongratsPopUp.activeInHierarchy)
				{
					// The three free-drive popups are all deactivated together, whichever of them
					// was showing.
					ChapterSelect._inst.FreeDriveLockedPopUp.SetActive(false);
					ChapterSelect._inst.FreeDriveUnLockedPopUp.SetActive(false);
					ChapterSelect._inst.CongratsPopUp.SetActive(false);
				}
				else if(ChapterSelect._inst.permissionPopup.activeInHierarchy){
					ChapterSelect._inst.RequestPermission();
				}
				else if(ChapterSelect._inst.TimePanel.activeInHierarchy){
					ChapterSelect._inst.TimePanel.gameObject.SetActive(false);
				}
				else if(ChapterSelect._inst.ProfilePanel.activeInHierarchy){
					ChapterSelect._inst.ProfilePanel.gameObject.SetActive(false);
				}
				else if(RALVENIXGameConstants.SettingsOpen){
					RALVENIXGameConstants.SettingsOpen = false;
					Settings.settings.GoBack();
				}
				else{
					// gameState is kept in step with the scene being loaded.
					RALVENIXGameConstants.gameState = GameStates.INTRO;
					SceneManager.LoadScene("Intro");
				}
			}
			else if((SceneManager.GetActiveScene().name == "LevelSelect" || (SceneManager.GetActiveScene().name == "LevelSelect_Challenge") || SceneManager.GetActiveScene().name == "LevelSelect_SpecialOps") && !RALVENIXGameConstants.isStoreLoaded)
			{
				if (RALVENIXGameConstants.SettingsOpen) {
					RALVENIXGameConstants.SettingsOpen = false;
					Settings.settings.GoBack();
				}else{
					// Leaving any of the three level select scenes returns to chapter select and
					// resets the game mode to none.
					RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
					RALVENIXGameConstants.gameModePF = GameModePF.GAME_MODE_NONE;
					SceneManager.LoadScene("ChapterSelect");
				}
			}
			else if(SceneManager.GetActiveScene().name == "GameOver")
			{
				if(RALVENIXGameConstants.isStoreLoaded)
				{
					RALVENIXGameConstants.isStoreLoaded = false;
					SceneManager.UnloadScene("Store");
				}
				else if(GameOver._inst.FeedbackPanel.activeInHierarchy)
				{
					GameOver._inst.FeedbackPanel.SetActive(false);
				}
				else if(NewCarUnlocked.instance != null && NewCarUnlocked.instance.CarUnlockPopUpActive)
				{
					NewCarUnlocked.instance.CarUnlockPopUpActive = false;
					SceneManager.UnloadScene("CarUnlocked");
				}
				else if(RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE){
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelect_Challenge");
				}
				else if(RALVENIXGameConstants.gameModePF == GameModePF.SPECIAL_OPS){
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelect_SpecialOps");
				}
				else
				{
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelect");
				}
			}
			else if(SceneManager.GetActiveScene().name == "Garage" && !RALVENIXGameConstants.isStoreLoaded){
				// If either garage popup is open, one press calls both LaterCar and
				// LaterColorSlider.
				if(BaseGarage._inst.CarLockedPopUp.activeInHierarchy || BaseGarage._inst.NotEnoughCoinsSlider.activeInHierarchy){
					BaseGarage._inst.LaterCar();
					BaseGarage._inst.LaterColorSlider();
				}
				else if(RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE){
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelect_Challenge");
				}else if(RALVENIXGameConstants.gameModePF == GameModePF.CITY_DRIVING){
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelect");
				}
				else if(RALVENIXGameConstants.GarageFromLevelSelect){
					// The flags recording where the garage was opened from are cleared on leaving,
					// so they cannot steer a later garage visit.
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					// define game mode
					if(RALVENIXGameConstants.gameModePF == GameModePF.CITY_DRIVING){
						SceneManager.LoadScene("LevelSelect");
					}else if(RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE){
						SceneManager.LoadScene("LevelSelect_Challenge");
					}
				}
				else if(RALVENIXGameConstants.GarageFromLevelEnd){
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.GarageFromLevelEnd = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					// define game mode
					if(RALVENIXGameConstants.gameModePF == GameModePF.CITY_DRIVING){
						SceneManager.LoadScene("LevelSelect");
					}else if(RALVENIXGameConstants.gameModePF == GameModePF.CHALLENGE){
						SceneManager.LoadScene("LevelSelect_Challenge");
					}
				}
				else{
					// With no matching mode or origin flag, back returns to chapter select.
					RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
					SceneManager.LoadScene("ChapterSelect");
				}
			}
		}
	}

	void OnDestroy(){
	}
}
