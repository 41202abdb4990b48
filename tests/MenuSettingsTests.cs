/*
 * Drives the Settings screen from the menu and from a hand-built training level, and checks what
 * its controls change: mute and volume, control scheme, flip, manual transmission, tilt
 * sensitivity and revive. OpenSettings loads Settings additively over the current scene and
 * returns a new Settings component, so each reopening must read the stored choices again. Level
 * builds the objects a GameManager needs before its first step. The level test then checks that
 * the scheme picked in Settings decides which HUD control steers the car, and that the sliders set
 * the volumes of two audio sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuSettingsTests : MenuTest
{
    /// <summary>
    /// The additive load keeps the scene beneath it, which the level test needs: its GameManager
    /// and HUD must survive each time Settings is reopened.
    /// </summary>
    static Settings OpenSettings()
    {
        SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
        Step();
        return Find<Settings>();
    }

    /// <summary>A training level as its scenes hold it: camera, compass, car slot, first parking spot, game manager, HUD and a sound source.</summary>
    static GameManager Level()
    {
        // The mode is set before any object exists, so the step at the end already runs them in
        // training mode.
        RALVENIXGameConstants.gameModePF = GameModePF.TRAINING;
        new GameObject("Main Camera", typeof(Camera), typeof(CarCameras)).tag = "MainCamera";
        new GameObject("Compass", typeof(Compass));
        // One slot in allCars and one spot in allParkings give the game manager exactly one car
        // and one target.
        Make<AllCarsContainer>("AllCarsContainer", c => c.allCars = new[] { new GameObject("Slot") });
        var spot = new GameObject("Spot", typeof(MainParker)).GetComponent<MainParker>();
        // This AudioSource is the one the music slider is later checked against.
        GameManager game = Make<GameManager>("Game Manager", g => { g.gameObject.AddComponent<AudioSource>(); g.allParkings = new[] { spot }; });
        // The effects slider is checked against this AudioSource, found through its ControlSFX
        // component.
        new GameObject("Siren", typeof(AudioSource), typeof(ControlSFX));
        // Steering is added to the HUD's wheel so that setting its wheelAngle later can turn the
        // car.
        Make<UIManager>("HUD", u => Wire(u)).steeringWheel.AddComponent<Steering>();
        Step();
        return game;
    }

    [Fact]
    public void MenuSettingsSwitchSoundControlsFlipTransmissionAndSensitivityAndKeepThem()
    {
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
        SceneManager.LoadScene("ChapterSelect");
        Step();
        Find<ChapterSelect>().OpenSettings();
        Step();
        Settings settings = Find<Settings>();
        // Flip starts off, shown by the leftButton sprite; once flip is on the same image must
        // show rightButton.
        Assert.Equal("leftButton", settings.buttonControlsImage.sprite.name);

        // ShowAudioPanel acts as a mute toggle here. The first call drops the listener to 0 and
        // shows the mute sprite, and the second restores sound so that the slider's 0.5 reaches
        // the listener.
        settings.ShowAudioPanel();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("audioMuteButton", settings.audioButton.image.sprite.name);
        settings.ShowAudioPanel();
        settings.volumeController.value = 0.5f;
        Assert.Equal(0.5f, AudioListener.volume);

        settings.SelectTiltControls();
        settings.flipControlsToggle.isOn = true;
        settings.MaultransmissionBtn();
        settings.tiltSensitivitySlider.value = 5f;
        // Revive is read first because its starting value is not fixed. SwitchRevive must invert
        // it and colour the button red when it was on and green when it was off.
        bool revive = GameConstants.isReviveOn;
        settings.SwitchRevive();
        Assert.Equal(!revive, GameConstants.isReviveOn);
        Assert.Equal(revive ? Color.red : Color.green, settings.switchButton.image.color);
        Assert.Equal("rightButton", settings.buttonControlsImage.sprite.name);
        Assert.True(settings.Manual_on.activeSelf);
        // GoBack must unload the additive Settings scene, so a step is needed before Loaded is
        // checked.
        settings.GoBack();
        Step();
        Assert.False(Loaded("Settings"));

        // A new Settings instance must show the stored choices: index 2 of controlBtnImages (tilt)
        // selected and index 0 (buttons) deselected, plus flip, manual and a sensitivity of 5.
        settings = OpenSettings();
        Assert.Equal("controlButtonSelectedSprite", settings.controlBtnImages[2].sprite.name);
        Assert.Equal("controlButtonDeselectedSprite", settings.controlBtnImages[0].sprite.name);
        Assert.True(settings.flipControlsToggle.isOn && settings.Manual_on.activeSelf);
        Assert.Equal(5f, settings.tiltSensitivitySlider.value);
    }

    [Fact]
    public void ControlSchemeChosenInALevelSteersTheCarAndSlidersSetItsVolumes()
    {
        PlayerPrefs.SetString("CurrentCar", "FireTruck");
        GameManager game = Level();
        Settings settings = OpenSettings();
        // Music 3 gives 0.5 on the game manager's source, and effects 1.5 gives 0.25 on the
        // siren's. Both fit a scale of one sixth.
        settings.musicSlider.value = 3f;
        settings.sfxSlider.value = 1.5f;
        Assert.Equal(0.5f, game.GetComponent<AudioSource>().volume);
        Assert.Equal(0.25f, Find<ControlSFX>().GetComponent<AudioSource>().volume);

        // With tilt chosen, neither the wheel nor the buttons may show.
        settings.SelectTiltControls();
        Assert.False(UIManager.ui.steeringWheel.activeSelf || UIManager.ui.buttonControls.activeSelf);
        settings.GoBack();
        // After GoBack, one frame with a touch comes before one frame with a sideways acceleration
        // of 0.5, which must leave a positive steer.
        Input.touchCount = 1;
        Step();
        Input.touchCount = 0;
        // Acceleration is reset at once so that later steps do not keep tilting the car.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Step();
        Input.acceleration = Vector3.zero;
        Assert.True(game.myCar.steer > 0f);

        OpenSettings().SelectTouchControls();
        Assert.True(UIManager.ui.buttonControls.activeSelf);
        // SteerButton(-1) is a left press, so one step later the steer must be negative.
        UIManager.ui.SteerButton(-1);
        Step();
        Assert.True(game.myCar.steer < 0f);

        OpenSettings().SelectSteeringControls();
        Assert.True(UIManager.ui.steeringWheel.activeSelf);
        // A wheel angle of 100 on the HUD's Steering component must give a positive steer on the
        // next step.
        UIManager.ui.steeringWheel.GetComponent<Steering>().wheelAngle = 100f;
        Step();
        Assert.True(game.myCar.steer > 0f);
    }

    [Fact]
    public void ShareLinksOpenOnlineAndAlertOffline()
    {
        SceneManager.LoadScene("ChapterSelect");
        Settings settings = OpenSettings();
        // Before Online is called, sharing must show the no-internet alert instead of opening a
        // link.
        settings.OnFacebook();
        Assert.Equal("NO INTERNET CONNECTION.", Prime31.EtceteraAndroid.lastAlertTitle);

        Online();
        // The URL count before the calls is the index of the first new link, so the two feed links
        // are read at opened and opened + 1, in call order.
        int opened = Application.openedURLs.Count;
        settings.OnFacebook();
        settings.OnTwitter();
        settings.ShowEmailComposer();
        Assert.Contains("feed=FB", Application.openedURLs[opened]);
        Assert.Contains("feed=Tweet", Application.openedURLs[opened + 1]);
        Assert.Equal("Prove that you’re ready for the road!", Prime31.EtceteraAndroid.lastEmailSubject);
    }
}
