/*
 * Fills the profile screen once on Start from the stored stats and from per-level unlock flags in
 * PlayerPrefs, and writes an edited user name back when editing ends. Unlock flags are counted
 * across three level groups. The first group feeds only the overall progress, while the other two
 * feed both the progress and the challenges-completed label. Time spent, stored in seconds, is
 * split into hours, minutes and seconds for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileUI : MonoBehaviour {

	public InputField usernameInput;
	public Text usernamePlaceholder;
    public Text GameProgressPercentage;
    public Image GameProgress;
    public Text DistanceDriven;
    public Text WinPercentage;
    public Text TimeSpend;
    public Text CarsOwned;
    public Text ChallangesCompleted;
    public Text SignalsBroken;
    public Text Crash;
    public Text RevivesUsed;
	
	// Use this for initialization
	void Start () 
	{
        usernamePlaceholder.text = Profile.UserName;
		usernameInput.text = Profile.UserName;

        int iCityDrivingLevelCount = 0;
        int iChallengeLevelCount = 0;

        // Checks group 1 levels 1 to 75. Only a flag of exactly 1 counts, and a missing key reads
        // as 0.
        for (int i = 1; i < 76; i++)
        {
            if (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + i, 0) == 1)
            {
                iCityDrivingLevelCount++;
                Debug.Log("cityDrivingLevelCount " + iCityDrivingLevelCount);
            }
        }

        // Groups 2 and 3, levels 1 to 25 each, both add into the same challenge counter.
        for (int i = 1; i < 26; i++)
        {
            if (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_2_" + i, 0) == 1)
            {
                iChallengeLevelCount++;
                Debug.Log("challengeLevelCount " + iChallengeLevelCount);
            }
        }

        for (int i = 1; i < 26; i++)
        {
            if (PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_3_" + i, 0) == 1)
            {
                iChallengeLevelCount++;
                Debug.Log("challengeLevelCount " + iChallengeLevelCount);
            }
        }

        // Progress is the raw count of unlocked levels, used directly as a percentage and as
        // fillAmount over 100. For example, 30 unlocked levels give a 0.3 fill and "30%".
        int iGameProgress = iCityDrivingLevelCount + iChallengeLevelCount;

        GameProgress.fillAmount = iGameProgress / 100f;
        GameProgressPercentage.text = iGameProgress.ToString() + "%";
        DistanceDriven.text = Profile.DistanceTravelled.ToString() + "miles";
        WinPercentage.text = Profile.GetWinRatio() + "%";

        int totalSeconds = Profile.TimeSpent;
        Debug.Log("totalSeconds " + totalSeconds); 

        // Worked case: 3725 seconds gives 1 hour with 125 s left over, so 2 minutes, and 3725 % 60
        // = 5 seconds, displayed as 1h:2m:5s.
        int hours = totalSeconds / 3600;
        int mins = (totalSeconds % 3600) / 60;
        int secs = totalSeconds % 60;
        TimeSpend.text = hours.ToString() + "h:" + mins.ToString() + "m:" + secs.ToString() + "s";

        CarsOwned.text = Profile.CarsOwned.ToString();
        ChallangesCompleted.text = iChallengeLevelCount.ToString() + "/50";
        SignalsBroken.text = Profile.SignalsBroken.ToString();
        Crash.text = Profile.Crashes.ToString();
        RevivesUsed.text = Profile.RevivesUsed.ToString();


    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void EditName()
	{
	}

	public void EditNameValueChanged()
	{
		Debug.Log ("EditNameValueChanged");
	}

	public void EditNameEndEdit()
	{
		Debug.Log ("EditNameEndEdit");
		// Saves through the Profile property, which persists immediately. The placeholder set in
		// Start is not refreshed here.
		Profile.UserName = usernameInput.text;
	}
}
