/*
 * Runs the settings overlay scene, which opens from menus or over a paused or finished level; a
 * non-null GameManager.gameManager is how each method tells these cases apart. Start copies saved
 * audio, transmission, tilt and flip preferences into the widgets, and hides the on-screen UI
 * during play. Panel buttons switch between the controls, tutorial and instructor panels. Control
 * buttons write RALVENIXGameConstants and, in a level, push the new drive into GameManager and
 * UIManager. GoBack reverses the setup by restoring the level-end panel or re-adding the Pause
 * scene, resuming, and unloading this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the open instance; a later instance overwrites it.
	/// </summary>
	public static Settings settings ;
	
	public GameObject  controlsPanel;

	public GameObject tutorialsPanel;

	public GameObject audioPanel;

	public Slider volumeController;

	public Button audioButton;

	public Sprite audioMuteButton;

	public Sprite audioOnButton;
	
	public Slider tiltSensitivitySlider;

	public Button switchButton;

	public Text reviveCountText;

	public GameObject restoreButton;

	public GameObject selectInstructorPanel;
	/// <summary>
	/// 0=On 1=Off
	/// </summary>
	public GameObject Manual_on,Manual_off;

	public Button ControlPanelButton,TutorialPanelButton;

	public Sprite Control_yellow,Control_white,Tutorial_yellow,Tutorial_white;

	public GameObject icloudText;

	public GameObject leftHandPanel,rightHandPanel,tiltPanel;
	public Toggle flipControlsToggle;

	public Color selectedButtonColor;

	public Text manualDriveText,howToPlayText,controlsText;

	public Image buttonControlsImage,steeringCongrolImage,tiltCongrolImage;

	public Sprite leftButton,rightButton,leftSteering,rightSteering,leftTilt,rightTilt;

	public Image[] controlBtnImages;

	public Sprite controlButtonSelectedSprite,controlButtonDeselectedSprite;
	
	public Slider sfxSlider,musicSlider;
    /// <summary>
    /// Decides whether ShowControlsPanel logs its event. ShowControlsPanel sets it to help and
    /// ShowTutorials sets it back to control, so Open Controls is logged only on the first controls
    /// view after scene start or after a tutorial view.
    /// </summary>
    private string currentPanel = string.Empty;


	/// <summary>
	/// Set when an external link is opened or focus is lost, and cleared in OnEnable and when focus
	/// returns.
	/// </summary>
	private bool externalLinkclicked;


	void Awake(){
		settings=this;
	}

	void Start ()
	{

		sfxSlider.value=RALVENIXGameConstants.sfx;
		musicSlider.value=RALVENIXGameConstants.music;
		currentPanel = "control";

		restoreButton.SetActive(false);

		// FlipControls writes drive as 1 or 2; the toggle is on only for 2, and an unset key
		// counts as 1.
		flipControlsToggle.isOn = PlayerPrefs.GetInt("drive", 1) == 2;
		// When a Pause instance exists, it is resumed and inPause is flagged, so ShowControlsPanel
		// later sets timeScale back to 0.
		if(Pause.pause!=null)
		{
			Pause.pause.Resume ();
			GameManager.gameManager.GetComponent<AudioSource>().enabled=false;
			Pause.inPause=true;
		}



		// The controls panel appears after 0.7 seconds. ShowControlsPanel cancels any pending call
		// of itself, so a tap in the meantime prevents a second run.
		Invoke ("ShowControlsPanel",0.7f);


		if(!RALVENIXGameConstants.IsManualTransmission)
		{
			Manual_on.SetActive(false);
			Manual_off.SetActive(true);
		}
		else{
			Manual_on.SetActive(true);
			Manual_off.SetActive(false);
		}
		#region tilt sensitivity
		// Sensitivity is stored per car as a float, keyed by sensitivity plus the CurrentCar name,
		// and truncated to int; a stored 2.7 becomes 2, and a missing key gives 1.
		RALVENIXGameConstants.tiltSensitivity= (int)PlayerPrefs.GetFloat( "sensitivity"+PlayerPrefs.GetString("CurrentCar"),1);// 1 is default sensitivity
		tiltSensitivitySlider.value=RALVENIXGameConstants.tiltSensitivity;
		#endregion
		// Inside a level, the menu-only setup below is skipped; in the OTHER state the level-end
		// panel is hidden here, and GoBack shows it again.
		if (GameManager.gameManager != null) {
			if(GameManager.gameManager.currentGameState==GameManager.AllGameStates.OTHER)
			{
				print("from here");
				UIManager.ui.levelEndPanel.SetActive(false);
			}
			UIManager.ui.HideOnScreenUI();

		}
		else{

			// Applies the saved flip side to the preview images; it also logs an analytics event
			// and calls UpdateDrive when UIManager exists.
			FlipControls();
			if(AudioListener.volume == 0){
				audioButton.image.sprite = audioMuteButton;
			}else{
				audioButton.image.sprite = audioOnButton;
				
			}
			
			
			GAHelper.LogEvent("Open Settings","Tapped");
			
			// The banner is hidden while settings is open from a menu; OnDisable shows it again in
			// the listed menu scenes.
			RALVENIXAdHelper.ToggleBanner(false);
			
			
			RALVENIXGameConstants.SettingsOpen=true;	
			icloudText.SetActive(false);
			
		}
    }


	void OnEnable ()
	{
		externalLinkclicked = false;
		// controlBtnImages needs at least three entries, ordered by CurrentControl 0, 1, 2; a
		// value outside that range leaves every button deselected.
		for (int i = 0; i < 3; i++) {
			controlBtnImages[i].sprite = controlButtonDeselectedSprite;
		}
		if (RALVENIXGameConstants.CurrentControl == 0) {
			
			controlBtnImages[0].sprite = controlButtonSelectedSprite;
		} else if (RALVENIXGameConstants.CurrentControl == 1) {
			controlBtnImages[1].sprite = controlButtonSelectedSprite;
		} else if (RALVENIXGameConstants.CurrentControl == 2) {
			controlBtnImages[2].sprite = controlButtonSelectedSprite;
		}
	}

	void OnDisable ()
	{
		// The banner is restored only when the active scene is one of these menu scenes.
		if(SceneManager.GetActiveScene ().name == "LevelSelect" || 
		   SceneManager.GetActiveScene ().name == "LevelSelect_Challenge" || 
		   SceneManager.GetActiveScene ().name == "LevelSelect_SpecialOps" || 
		   SceneManager.GetActiveScene ().name == "GameOver" || 
		   SceneManager.GetActiveScene ().name == "Store") 
		{
			RALVENIXAdHelper.ToggleBanner(true);
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GoBack ();
		}

        // Tab sprites are recomputed every frame from the active panel, with white for the open
        // tab and yellow for the others; when no panel is active, they keep their last sprites.
        if(controlsPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_white;
            TutorialPanelButton.image.sprite = Tutorial_yellow;
        }
        else if (tutorialsPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_yellow;
            TutorialPanelButton.image.sprite = Tutorial_white;
        }
        else if (selectInstructorPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_yellow;
            TutorialPanelButton.image.sprite = Tutorial_yellow;
        }

	}

	public void MaultransmissionBtn(){
		GAHelper.LogEvent ("Controls Selected - Touch - MD (Settings menu)", "Tapped");
		// Toggles the shared manual transmission flag along with the on/off indicators; in a
		// level, UpdateDrive then refreshes the driving UI.
		if(!RALVENIXGameConstants.IsManualTransmission){
			RALVENIXGameConstants.IsManualTransmission=true;
			Manual_on.SetActive(true);
			Manual_off.SetActive(false);
            GAHelper.LogEvent("MD - ON (Settings Menu)", "Tapped");
		}
		else{
			RALVENIXGameConstants.IsManualTransmission=false;
			Manual_on.SetActive(false);
			Manual_off.SetActive(true);
            GAHelper.LogEvent("MD - OFF (Settings Menu)", "Tapped");
		}
		if(GameManager.gameManager!=null)
		{
			UIManager.ui.UpdateDrive();
		}
	}

	public void GoBack ()
	{
		if(GameManager.gameManager!=null)
		{
			if(GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
			{
				print("from here");
				UIManager.ui.levelEndPanel.SetActive(true);
			}
		}
		else{
		}


		// Outside the OTHER state, the Pause scene is added back additively; in OTHER, the
		// level-end panel restored above is shown instead.
		if(GameManager.gameManager!=null && GameManager.gameManager.currentGameState!= GameManager.AllGameStates.OTHER)
		{
			Application.LoadLevelAdditive ("Pause");
		}

		if(FindObjectOfType<Pause>()!=null)
		{
			FindObjectOfType<Pause>().Resume();
		}
		
		// Unloading by name means this overlay must be loaded as the scene called Settings.
		SceneManager.UnloadScene("Settings");
	}

	public void ShowControlsPanel ()
	{
		ShowInstructorSelect(false);
		Dictionary<string, string> dic = new Dictionary<string, string>();
		
		if(GameManager.gameManager!=null){
			// Time is frozen only when settings opens from the pause state; win and lose screens
			// leave timeScale unchanged.
			if(Pause.inPause)
			{
				dic.Add ("Property", "pause screen");
				Debug.Log("pause mein aaya");
				Time.timeScale=0;//game is paused
			}
			else if( UIManager.ui.bGameWon)
			{
				dic.Add ("Property", "level win");
			}
			else
			{
				dic.Add ("Property", "level Lose");
			}
		}
		else
		{
			dic.Add ("Property", "level select");
		}
		
		if (currentPanel == "control") {
			GAHelper.LogEvent ("Open Controls", "Tapped");
			currentPanel = "help";
			Debug.Log("open control");
		}
		
		controlsPanel.SetActive (true);
		tutorialsPanel.SetActive (false);
		audioPanel.SetActive (false);
        showads();
        CancelInvoke ("ShowControlsPanel");
	}

    private void showads()
    {
    }
    private void Hideads()
    {
    }

	public void ShowTutorials ()
	{ 
		ShowInstructorSelect(false);
		if(GameManager.gameManager!=null)
		{
			// Here a timeScale at or below 0.1 is treated as the pause screen, where
			// ShowControlsPanel checks Pause.inPause instead.
			if(Time.timeScale <= 0.1f){
				
				Dictionary<string, string> dic = new Dictionary<string, string>();
				dic.Add ("Property", "Pause screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");

                }
				print("from pause screen static tutorial");
			}
			else if(UIManager.ui.bGameWon)
			{
				
				Dictionary<string, string> dic = new Dictionary<string, string>();
				dic.Add ("Property", "Win Screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");

                }
				
			}
			else
			{
				
				Dictionary<string, string> dic = new Dictionary<string, string>();
				dic.Add ("Property", "Lose Screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");

                }
				
			}
		}
		else
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic.Add ("Property", "Settings");
            if (currentPanel == "help")
            {
                currentPanel = "control";
                Debug.Log("static tutorial");

            }
			
		}	
		Hideads();
		controlsPanel.SetActive (false);
		tutorialsPanel.SetActive (true);
		audioPanel.SetActive (false);

		GAHelper.LogEvent ("Select Tutorial", "Tapped");
	}
	
	public void ShowAudioPanel ()
	{ 
		// Works as a mute toggle: a volume of exactly 0 becomes 1, and any other value becomes 0;
		// the Volume key is saved as an int 0 or 1.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			audioButton.image.sprite = audioOnButton;
			GAHelper.LogEvent ("Sound ON", "Tapped");
			PlayerPrefs.SetInt("Volume",1);
			PlayerPrefs.Save();
		} else {
			AudioListener.volume = 0;
			audioButton.image.sprite = audioMuteButton;
			GAHelper.LogEvent ("Sound OFF", "Tapped");
			PlayerPrefs.SetInt("Volume",0);
			PlayerPrefs.Save();
		}
	}

	public void ShowSharePanel ()
	{ 
		controlsPanel.SetActive (false);
		tutorialsPanel.SetActive (false);
		audioPanel.SetActive (false);
	}

	public void ChangeAudioVolume ()
	{ 
		// Writes the slider value straight to the global listener volume and saves it as a float
		// under the Volume key.
		AudioListener.volume=volumeController.GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("Volume",volumeController.GetComponent<Slider>().value);	
		print("volume");
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Hiding affects only the instructor panel; showing also closes the controls and tutorial
	/// panels but leaves the audio panel as it is.
	/// </summary>
	public void ShowInstructorSelect(bool show)
	{
		if(show)
		{
			tutorialsPanel.SetActive(false);
			controlsPanel.SetActive(false);
			selectInstructorPanel.SetActive(true);
		}
		else
		{
			selectInstructorPanel.SetActive(false);
		}
	}

	public void SelectSteeringControls ()
	{

        // Index 0 marks steering, matching CurrentControl 0 in OnEnable; in a level, the drive
        // becomes RIGHT_HAND.
        for (int i = 0; i < 3; i++)
        {
            controlBtnImages[i].sprite = controlButtonDeselectedSprite;
        }
        controlBtnImages[0].sprite = controlButtonSelectedSprite;

        PlayerPrefs.Save();
		RALVENIXGameConstants.CurrentControl = 0;
        GAHelper.LogEvent("Controls Selected - Touch - RHD (Settings menu)", "Tapped");
        if (GameManager.gameManager!=null) {
			GameManager.gameManager.currentDrive=GameManager.allDrives.RIGHT_HAND;
			UIManager.ui.UpdateDrive();
		}
	}

	public void SelectTouchControls ()
	{
		for (int i = 0; i < 3; i++) {
			controlBtnImages[i].sprite = controlButtonDeselectedSprite;
		}
        
        // Index 1 and CurrentControl 1 mark touch; in a level, the drive is also RIGHT_HAND.
        controlBtnImages[1].sprite = controlButtonSelectedSprite;
       
        PlayerPrefs.Save();
		RALVENIXGameConstants.CurrentControl = 1;

		if (GameManager.gameManager != null) {
			GameManager.gameManager.currentDrive=GameManager.allDrives.RIGHT_HAND;
			UIManager.ui.UpdateDrive();
		}
	}

	public void SelectTiltControls ()
	{
        
        for (int i = 0; i < 3; i++)
        {
            controlBtnImages[i].sprite = controlButtonDeselectedSprite;
        }
        // Index 2 and CurrentControl 2 mark tilt; in a level, the drive becomes ACCELEROMETER.
        controlBtnImages[2].sprite = controlButtonSelectedSprite;
       
        GAHelper.LogEvent("Tilt", "Tapped");
        PlayerPrefs.Save();
		RALVENIXGameConstants.CurrentControl = 2;
        if (GameManager.gameManager != null) {
			UIManager.ui.UpdateDrive();
			GameManager.gameManager.currentDrive=GameManager.allDrives.ACCELEROMETER;
		}
	}
	
	public void MoreGames ()
	{ 
		// Each external action first checks for a network connection and shows a native alert
		// instead of opening anything when none is available.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		if (!externalLinkclicked) {
			externalLinkclicked = true;
		}
		Application.OpenURL ("http://www.studio.example/?utm_source=game&utm_medium=911_driving_school_android&utm_campaign=android_more_games");
	}

	public void OnGameCenter ()
	{ 
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			
			// A tap when signed out only starts authentication; achievements are shown on a later
			// tap once signed in.
			if (!PlayGameServices.isSignedIn ()) {
				PlayGameServices.authenticate ();
			} else {
				PlayGameServices.showAchievements ();
			}
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Losing focus, as when a link opens another app, sets the flag, and regaining focus clears
	/// it.
	/// </summary>
	void OnApplicationFocus (bool focus)
	{
		if (!focus) {
			externalLinkclicked = true;
		} else {
			externalLinkclicked = false;
		}
	}
	
	public void ChangeSensitivity () 
	{
		// The slider value is truncated to int before saving, so the stored float is always a
		// whole number, matching the int cast in Start.
		RALVENIXGameConstants.tiltSensitivity = (int)tiltSensitivitySlider.value;
		PlayerPrefs.SetFloat( "sensitivity"+PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.tiltSensitivity);

		PlayerPrefs.Save();
		GAHelper.LogEvent ("Tilt Sensitivity", "Tapped");
        GAHelper.LogEvent("Sensitivity", "Tapped");
		
	}
	/// <summary>
	/// Buttons the controls.
	/// </summary>
	public void SelectButtons ()
	{
		GAHelper.LogEvent ("Controls Selected - Buttons - RHD (Settings menu)", "Tapped");
		
		PlayerPrefs.Save();
		// Sets CurrentControl to 1 like SelectTouchControls, but in a level the drive becomes
		// LEFT_HAND.
		RALVENIXGameConstants.CurrentControl = 1;
		if (GameManager.gameManager != null) {
			GameManager.gameManager.currentDrive=GameManager.allDrives.LEFT_HAND;
			UIManager.ui.UpdateDrive();
		}
	}

	public void SwitchRevive ()
	{
		// Flips the global revive flag, then colours the switch green when it is on and red when
		// it is off.
		GameConstants.isReviveOn = !GameConstants.isReviveOn;
		if (GameConstants.isReviveOn) {
			switchButton.image.color = Color.green;
			
		} else {
			switchButton.image.color = Color.red;
		}
		print (" is revive on "+GameConstants.isReviveOn);
	}
	#region storeEvents

	void OnRestorePurchasesFailed (string errMessage)
	{
	}

	void OnRestorePurchasesComplete ()
	{ 

		Debug.Log("Store Kit : Restoring complete1");
	}

	#endregion

	public void OnFacebook ()
	{ 

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		if (!externalLinkclicked) {
			externalLinkclicked = true;
		}
		Application.OpenURL ("http://share.example/appsharer/index.php?appID=com.ralnovan.highschooldt&feed=FB&source=android");
	}

	public void OnTwitter ()
	{ 
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		if (!externalLinkclicked) {
			externalLinkclicked = true;
		}
		Application.OpenURL ("http://share.example/appsharer/index.php?appID=com.ralnovan.highschooldt&feed=Tweet&source=android");
	}


	/// <summary>
	/// Shows the email composer.
	/// </summary>
	public void ShowEmailComposer ()
	{ 
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		if (!externalLinkclicked) {
			externalLinkclicked = true;
		}
		var sb = new StringBuilder ();
		sb.Append ("Hey!\n\n");
		sb.Append ("You are now talking to an official license holder! No, really. I’ve learnt all the techniques and I’m a pro with the city roads.\n\n");
		sb.Append ("So whether it’s driving around with my BFF or dashing for concerts last minute, I can do it all!\n\n");
		sb.Append ("I’m so loving this freedom!\n\n");
		sb.Append ("Why don’t you hit the city roads and experience the fun yourself! Get Car Driving and Parking School @RalnoVan from the play store NOW!\n\n");
		sb.Append ("http://link.example/game_andr\n\n");

		// The recipient is left empty for the user to fill in before sending.
		EtceteraAndroid.showEmailComposer (string.Empty, "Prove that you’re ready for the road!", sb.ToString (), false);
	}

	public void WhatsappShare ()
	{


		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
        GAHelper.LogEvent("Share", "Tapped");
		if (!externalLinkclicked) {
			externalLinkclicked = true;
		}
		Application.OpenURL ("whatsapp://send?text=Experience the thrill and adventure of saving lives, as you don the hat of a EmergencyCars officer in this high-adrenaline game – Emergency Car Driving Simulator! Download the game for FREE from Google Play Store here: http://link.example/sim_andr! Let the fun begin!\n");
	}

	public void FlipControls (){

        GAHelper.LogEvent("Flip Control", "Tapped");
		// When the toggle is off, controls are flipped: left-side sprites are shown, drive is
		// saved as 1 and ControlsFlipped is set. When it is on, drive is saved as 2 and
		// ControlsFlipped is cleared. Start reads drive back to set the toggle.
		if(!flipControlsToggle.isOn){

			buttonControlsImage.sprite = leftButton;
			steeringCongrolImage.sprite = leftSteering;
			tiltCongrolImage.sprite = leftTilt;

			PlayerPrefs.SetInt("drive",1);
			RALVENIXGameConstants.ControlsFlipped = true;

            if (PlayerPrefs.GetInt("drive", 1) == 1)
            {
               
                //0.Touch 1.buttons 2.tilt
                if (RALVENIXGameConstants.CurrentControl == 0)
                {
                    
                    GAHelper.LogEvent("Controls Selected - Touch - LHD (Settings menu)", "Tapped");
                }
                else if (RALVENIXGameConstants.CurrentControl == 1)
                {
                   
                    GAHelper.LogEvent("Controls Selected - Buttons - LHD (Settings menu)", "Tapped");
                }
                else if (RALVENIXGameConstants.CurrentControl == 2)
                {
                   
                    GAHelper.LogEvent("Controls Selected - Tilt LHD(Settings menu)", "Tapped");
                }
            }
		}
		else{

			buttonControlsImage.sprite = rightButton;
			steeringCongrolImage.sprite = rightSteering;
			tiltCongrolImage.sprite = rightTilt;

			PlayerPrefs.SetInt("drive",2);
			RALVENIXGameConstants.ControlsFlipped = false;
		}

		// The null check lets this run from menus, where no UIManager instance is set.
		if (UIManager.ui != null) {
			UIManager.ui.UpdateDrive();
		}

	}

	public void UpdateSFX()
	{
		// Stores the value globally, then each active ControlSFX reapplies it; FindObjectsOfType
		// skips inactive objects, so those are not updated here.
		RALVENIXGameConstants.sfx=sfxSlider.value;
		
		var controlSFX=FindObjectsOfType<ControlSFX>();
		
		if(controlSFX.Length>0)
		{
			for(int i=0;i<controlSFX.Length;i++)
			{
				controlSFX[i].UpdateVolume();
			}
		}
	}
	public void UpdateMusic()
	{
		// Same pattern as UpdateSFX, applied to ControlMusic components and the shared music
		// value.
		RALVENIXGameConstants.music=musicSlider.value;
		
		var controlMusic=FindObjectsOfType<ControlMusic>();
		
		if(controlMusic.Length>0)
		{
			for(int i=0;i<controlMusic.Length;i++)
			{
				controlMusic[i].UpdateVolume();
			}
		}
	}
}
