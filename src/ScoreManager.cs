using UnityEngine;

/*
 * The coin balance, read from the same stored value every purchase and reward writes, and the
 * level and training progress GameManager records.
 */
public static class ScoreManager
{
    public static int thisLevelNumber;
    public static bool firetruckTrainingCompleted;
    public static bool ambulanceTrainingCompleted;
    public static bool policeTrainingCompleted;
    public static bool swatTrainingCompleted;

    public static int GetCoinBalance()
    {
        return PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.DefaultCoinBalance);
    }
}
