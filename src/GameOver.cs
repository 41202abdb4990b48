using UnityEngine;
using UnityEngine.UI;
using Prime31;

/*
 * The level-end screen that GameManager loads. It shows the result the level left behind: won or
 * lost (GameData), the stars and the coins earned (RALVENIXGameConstants), or the reason for a
 * loss. After a win it offers double coins for a rewarded video: RALVENIXAdHelper raises
 * rewardDoubleCoinEvent when the video pays, and the level's coins are added once more.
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
        reasonText.text = levelWon ? string.Empty : GameData.reasonToLose;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starCount);
        }
        doubleCoinsButton.SetActive(levelWon && coinsEarned > 0);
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
