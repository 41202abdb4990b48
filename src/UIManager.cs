using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/*
 * The in-game HUD. It claims the static slot ui when it wakes. It shows the instructor's messages
 * for GameManager.notificationTime seconds, the health bars, speed, stars, timer and multi-car
 * readouts, and the controls that match the saved control choice, which it also hands to
 * GameManager as currentDriveLocal, on the saved side ("drive"). The pedals and steering buttons
 * pass their input to the car.
 * When the level is lost the revive panel offers coins (Revive_Coins, then _2, then _3) or a
 * rewarded video; either puts the level back in play with full health. Escape opens the Pause scene,
 * and the camera button goes round the follow, interior and bonnet views.
 */
public class UIManager : MonoBehaviour
{
    public static UIManager ui;
    public static bool IsEscapePause;

    public GameObject onScreenUIPanel;
    public GameObject levelEndPanel;
    public GameObject notificationPanel;
    public Text notificationText;
    public Image instructorFace;
    public Sprite happyFace;
    public Sprite angryFace;
    public Sprite[] happyFaces;
    public Sprite[] angryFaces;
    public GameObject goodText;
    public GameObject[] healthBars;
    public Text speedText;
    public GameObject[] stars;
    public Text timer;
    public Text distanceText;
    public Text multiCarText;
    public Steering steering;
    public GameObject steeringWheel;
    public GameObject buttonControls;
    public Button brakeButton;
    public Button camButton2;
    public GameObject map;
    public GameObject Yoyo;
    public GameObject revivePanel;
    public GameObject reviveVideoButton;
    public Text reviveCoinsText;
    public int originalMaxTimeInSec;
    public bool bGameWon;
    public bool engineStarted;

    string[] instructors = { "Katie", "Owen", "Beckie", "Lucas" };

    void Awake()
    {
        ui = this;
        UpdateCharacter();
    }

    void Start()
    {
        originalMaxTimeInSec = GameManager.gameManager.maxTimeInSeconds;
        UpdateDrive();
        UpdateDamage();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && Pause.pause == null
            && (GameManager.gameManager.currentGameState == GameManager.AllGameStates.INGAME || GameManager.gameManager.currentGameState == GameManager.AllGameStates.WAITING))
        {
            IsEscapePause = true;
            PauseGame();
        }
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        onScreenUIPanel.SetActive(false);
        SceneManager.LoadScene("Pause", LoadSceneMode.Additive);
    }

    public void ShowNotificationPanel(string message, bool isInstruction)
    {
        notificationText.text = message;
        instructorFace.sprite = isInstruction ? happyFace : angryFace;
        notificationPanel.SetActive(true);
        CancelInvoke("HideNotificationPanel");
        Invoke("HideNotificationPanel", GameManager.gameManager.notificationTime);
    }

    public void HideNotificationPanel()
    {
        notificationPanel.SetActive(false);
    }

    public void ShowCustomNotification(string message)
    {
        ShowNotificationPanel(message, false);
    }

    public void ShowBlinkersNotification()
    {
        ShowNotificationPanel("USE YOUR BLINKERS BEFORE YOU TURN.", true);
    }

    public void ShowGoodText()
    {
        goodText.SetActive(true);
    }

    public void HideGoodText()
    {
        goodText.SetActive(false);
    }

    public void UpdateDamage()
    {
        for (int i = 0; i < healthBars.Length; i++)
        {
            healthBars[i].SetActive(i < GameManager.gameManager.currentDamage);
        }
    }

    public void UpdateSpeed(int speed)
    {
        speedText.text = speed.ToString();
    }

    public void UpdateStars(int starCount)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starCount);
        }
    }

    public void UpdateStarSpecOps(int starCount)
    {
        UpdateStars(starCount);
    }

    public void UpdateMultiCarText(int current, int total)
    {
        multiCarText.text = (current + 1) + "/" + total;
    }

    public void UpdateCharacter()
    {
        int index = System.Array.IndexOf(instructors, RALVENIXGameConstants.CurrentlyChosenCharacter);
        if (index >= 0 && index < happyFaces.Length)
        {
            happyFace = happyFaces[index];
            angryFace = angryFaces[index];
        }
    }

    /// <summary>
    /// 0 is the steering wheel, 1 the left/right buttons, 2 tilt.
    /// </summary>
    public void UpdateDrive()
    {
        int control = RALVENIXGameConstants.CurrentControl;
        if (control == 1)
        {
            GameManager.gameManager.currentDriveLocal = GameManager.allDrivesLocal.BUTTONS;
        }
        else if (control == 2)
        {
            GameManager.gameManager.currentDriveLocal = GameManager.allDrivesLocal.ACCELEROMETER;
        }
        else
        {
            GameManager.gameManager.currentDriveLocal = GameManager.allDrivesLocal.STEERING;
        }
        steeringWheel.SetActive(control == 0);
        buttonControls.SetActive(control == 1);
        // "drive" 1 (left-hand) puts the steering on the left and the pedals on the right, 2 mirrors them.
        float side = PlayerPrefs.GetInt("drive", 1) == 1 ? -1f : 1f;
        PutOnSide(steeringWheel, side);
        PutOnSide(buttonControls, side);
        PutOnSide(brakeButton.gameObject, -side);
    }

    static void PutOnSide(GameObject group, float side)
    {
        Vector3 position = group.transform.localPosition;
        group.transform.localPosition = new Vector3(side * Mathf.Abs(position.x), position.y, position.z);
    }

    public void Accelerator(int value)
    {
        if (value > 0)
        {
            engineStarted = true;
        }
        GameManager.gameManager.myCar.accelInput = value;
    }

    public void Brake(int value)
    {
        GameManager.gameManager.myCar.brakeInput = value;
    }

    /// <summary>
    /// -1 while the left button is held, 1 for the right one, 0 when released.
    /// </summary>
    public void SteerButton(int direction)
    {
        GameManager.gameManager.buttonSensitivity = direction;
    }

    /// <summary>
    /// The camera button: the follow view, then the interior, then the bonnet view, and round again.
    /// </summary>
    public void ChangeCamera()
    {
        Cars car = GameManager.gameManager.curCar;
        if (car.currentCamPos == Cars.allCamPos.normal)
        {
            car.currentCamPos = Cars.allCamPos.interior;
            GameConstants.camCounter = 1;
        }
        else if (car.currentCamPos == Cars.allCamPos.interior)
        {
            car.currentCamPos = Cars.allCamPos.bonet;
            GameConstants.camCounter = 2;
        }
        else
        {
            car.currentCamPos = Cars.allCamPos.normal;
            GameConstants.camCounter = 0;
        }
    }

    public void HideOnScreenUI()
    {
        onScreenUIPanel.SetActive(false);
    }

    public void ShowRevivePanel(bool show)
    {
        revivePanel.SetActive(show);
        onScreenUIPanel.SetActive(!show);
    }

    public void UpdateReviveScreen(bool videoAvailable)
    {
        reviveVideoButton.SetActive(videoAvailable);
        reviveCoinsText.text = ReviveCost().ToString();
    }

    int ReviveCost()
    {
        int count = GameManager.gameManager.reviveCounter;
        if (count == 0)
        {
            return RALVENIXGameConstants.Revive_Coins;
        }
        if (count == 1)
        {
            return RALVENIXGameConstants.Revive_Coins_2;
        }
        return RALVENIXGameConstants.Revive_Coins_3;
    }

    public void ReviveWithCoins()
    {
        int cost = ReviveCost();
        if (ScoreManager.GetCoinBalance() < cost)
        {
            EtceteraAndroid.showAlert("NOT ENOUGH COINS.", "You only have " + ScoreManager.GetCoinBalance() + " coins.", "OK");
            return;
        }
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - cost);
        GameManager.gameManager.currentDamage = GameManager.gameManager.maxDamage;
        Profile.RevivesUsed++;
        BackInPlay();
    }

    public void ReviveWithVideo()
    {
        // The video's reward, when it arrives, puts the level back in play (RALVENIXAdHelper).
        RALVENIXAdHelper.ShowRewardedVideo();
    }

    public void SkipRevive()
    {
        GameManager.gameManager.timeOver = true;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
    }

    void BackInPlay()
    {
        GameManager.gameManager.reviveCounter++;
        GameManager.gameManager.currentGameState = GameManager.AllGameStates.INGAME;
        ShowRevivePanel(false);
        UpdateDamage();
    }
}
