using UnityEngine;

/*
 * Persistent game-wide values: the singleton constants carries the menu scene to show next, the
 * environment mode and the player state kept across a streamed city part; the static members hold
 * the level's damage counters and switches. ComboPurchased is the stored flag the store writes.
 */
public class GameConstants : MonoBehaviour
{
    public enum Scenes
    {
        LEVEL_SELECT,
        MODE_SELECT
    }

    public enum Modes
    {
        City_test,
        Snow,
        Rain,
        Road_Signs
    }

    public static GameConstants constants;

    public static int camCounter;
    public static bool isReviveOn;
    public static int signaldemage;
    public static int citydamage;
    public static bool dynamic_rateus = true;
    public static int popupNumber = 1;
    public static int gameplayCount;
    public static bool comingFromCarUnlockPopUp;

    public Scenes currentScene;
    public Modes currentMode;
    public bool keepPlayerStats;
    public Vector3 playerPos;
    public Vector3 playerRot;
    public Vector3 playerVelocity;
    public Vector3 cameraPos;
    public Vector3 cameraRot;

    public static bool ComboPurchased
    {
        get { return RALVENIXGameConstants.ComboPurchased; }
    }

    public static bool isAndroidPhone
    {
        get { return DeviceSize.isPhone(); }
    }

    void Awake()
    {
        if (constants == null)
        {
            DontDestroyOnLoad(gameObject);
            constants = this;
        }
        else if (constants != this)
        {
            Destroy(gameObject);
        }
    }
}
