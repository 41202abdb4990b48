/*
 * Hides the daily reward button at load when no network is reachable, and on each enable after
 * reward day seven.
 */
using UnityEngine;

public class DailyRewardButton : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		if(LanleRex.DailyRewardsInterface.currentDay>7)
		{
			gameObject.SetActive(false);
		}
	}
}
