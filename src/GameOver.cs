using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/*
 * The level-end screen that GameManager loads. It shows the result the level left behind: won or
 * lost (GameData), the stars and the coins earned (RALVENIXGameConstants), or the reason for a
 * loss. After a win it offers double coins for a rewarded video: RALVENIXAdHelper raises
 * rewardDoubleCoinEvent when the video pays, and the level's coins are added once more.
 * A Training win of every fifth level raises the popups of what it opens: the chapter's missions
 * ("ChapterUnlocked") and, up to level 15, the next vehicle ("CarUnlocked"), whose Training levels
 * start at the following level. A three-star win of a level not yet counted asks for a rating,
 * once a day, until the app is rated.
 */
public class GameOver : MonoBehaviour
{
    public static GameOver _inst;

    public GameObject appRaterPopup;
    public GameObject FeedbackPanel;
    public Text resultText;
    public Text coinsText;
    public Text reasonText;
    public GameObject[] stars;
    public GameObject doubleCoinsButton;

    bool levelWon;
    int coinsEarned;

    void Awake()
    {
        _inst = this;
        RALVENIXGameConstants.rewardDoubleCoinEvent.AddListener(DoubleCoinsRewarded);
    }

    void OnDestroy()
    {
        RALVENIXGameConstants.rewardDoubleCoinEvent.RemoveListener(DoubleCoinsRewarded);
    }

    void Start()
    {
        levelWon = GameData.levelWon;
        GameData.levelWon = false;
        coinsEarned = levelWon ? RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned : 0;
        int starCount = levelWon ? RALVENIXGameConstants.currentStarCount : 0;

        resultText.text = levelWon ? "LEVEL COMPLETE" : "LEVEL FAILED";
        coinsText.text = coinsEarned.ToString();
        reasonText.text = levelWon ? string.Empty : ReasonToLose();
        RALVENIXGameConstants.levelOverByTimeOver = false;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starCount);
        }
        doubleCoinsButton.SetActive(levelWon && coinsEarned > 0);
        if (levelWon)
        {
            ShowUnlockPopups(GameManager.gameManager.thisLevelNumber);
            ShowAppRater(GameManager.gameManager.thisLevelNumber, starCount);
        }
    }

    string ReasonToLose()
    {
        if (RALVENIXGameConstants.levelOverByTimeOver)
        {
            return "Time Up";
        }
        if (RALVENIXGameConstants.gameOverByPedestrian)
        {
            return "Pedestrian Hit";
        }
        return GameData.reasonToLose;
    }

    void ShowUnlockPopups(int level)
    {
        if (RALVENIXGameConstants.gameModePF != GameModePF.TRAINING || level % 5 != 0)
        {
            return;
        }
        if (level < 20)
        {
            // Cars are in garage order: the next vehicle after level 5 is car 1, after 10 car 2, after 15 car 3.
            RALVENIXGameConstants.CarUnlockPopUpNumber = level / 5;
            SceneManager.LoadScene("CarUnlocked", LoadSceneMode.Additive);
        }
        SceneManager.LoadScene("ChapterUnlocked", LoadSceneMode.Additive);
    }

    void ShowAppRater(int level, int starCount)
    {
        if (starCount < 3 || AppraterManager.GetLevelStars(level) == 1)
        {
            return;
        }
        AppraterManager.SetLevelStars(level);
        AppraterManager.Times3StarAchieved++;
        if (AppraterManager.AppRated == 0 && !AppraterManager.IsSameDay())
        {
            appRaterPopup.SetActive(true);
            AppraterManager.RecordAppraterShownTime();
        }
    }

    public void RateNow()
    {
        Application.OpenURL(RALVENIXGameConstants.RateUsLink);
        AppraterManager.AppRated = 1;
        appRaterPopup.SetActive(false);
    }

    public void RateLater()
    {
        appRaterPopup.SetActive(false);
    }

    public void DoubleCoins()
    {
        RALVENIXGameConstants.isRewardForDoubleCoins = true;
        RALVENIXAdHelper.ShowRewardedVideo();
    }

    void DoubleCoinsRewarded()
    {
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + coinsEarned);
        coinsText.text = (coinsEarned * 2).ToString();
        doubleCoinsButton.SetActive(false);
    }
}
