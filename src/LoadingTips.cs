/*
 * Fills a loading screen when it wakes: a random garage car image, the next hint from a rotating
 * list, and a percentage counter driven by random increments rather than by load progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingTips : MonoBehaviour
{
    string[] tips;
    int lastTip;
    public Text loadingPercentage;
    int loadingInt;
    public GameObject okButton;

    public Image signImage;
    public Text signText;

    public Sprite[] signImages;
    public string[] signTexts;
    public Text header;
    public Image CarOnGarageBtn;

    void Awake()
    {
        // Integer Random.Range excludes the max, so the texture loaded from Resources is named 1,
        // 2 or 3.
        CarOnGarageBtn.sprite = GetSpriteFromResources((Random.Range(1, 4)).ToString());

        signTexts = new string[]
        {
            "REPLAY COMPLETED LEVELS TO KEEP EARNING BONUS COINS.",
            "TRY THE MANUAL GEAR BY SELECTING IT FROM THE SETTINGS MENU.",
            "HATE ADS?\nPURCHASE ALL CARS + NO ADS!",
            "UNLOCK NEW CARS TO PLAY DIFFERENT MISSIONS.",
            "UPGRADE YOUR CARS FOR BETTER PERFORMANCE.",
            "HAVING TROUBLE WITH PARKING? TRY THE DIFFERENT CAMERA ANGLES FOR A BETTER VIEW."
        };
        // hintCounter is static, so each loading screen shows the next hint and wraps to 0 after
        // the sixth; it must hold 0 to 5 on entry.
        signText.text = signTexts[RALVENIXGameConstants.hintCounter];
        RALVENIXGameConstants.hintCounter++;

        if (RALVENIXGameConstants.hintCounter > (signTexts.Length - 1))
        {
            RALVENIXGameConstants.hintCounter = 0;
        }
        Debug.Log("tempHintCounter " + RALVENIXGameConstants.hintCounter);
        tips = new string[] { string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        int tipNo = Random.Range(0, tips.Length);

        gameObject.GetComponent<Text>().text = tips[tipNo];
    }

    /// <summary>
    /// Restarts itself every 0.6 s and adds 10 to 29 on each pass. At 75 or above the counter jumps
    /// to 100 and stays there, so for example 25, 45, 70, 95 becomes 100.
    /// </summary>
    IEnumerator Start()
    {
        int tipNo = Random.Range(0, tips.Length);
        while (tipNo == lastTip)
        {
            tipNo = Random.Range(0, tips.Length);
        }
        lastTip = tipNo;

        loadingInt = loadingInt + (Random.Range(10, 30));
        if (loadingInt >= 75)
        {
            loadingInt = 100;
        }
        loadingPercentage.text = "LOADING" + "..." + loadingInt.ToString() + "%";
        yield return new WaitForSeconds(0.600f);

        StartCoroutine(Start());
    }

    void ShowOk()
    {
        Destroy(gameObject.transform.parent.gameObject);
        CancelInvoke("ShowOk");
    }

    /// <summary>
    /// Builds a sprite covering the whole texture, with a centred pivot and 100 pixels per unit; a
    /// missing resource leaves texture null and fails at texture.width.
    /// </summary>
    Sprite GetSpriteFromResources(string name)
    {
        Texture2D texture = Resources.Load(name) as Texture2D;
        Sprite newSprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height),
            new Vector2(0.5f, 0.5f), 100.0f);
        return newSprite;
    }
}
