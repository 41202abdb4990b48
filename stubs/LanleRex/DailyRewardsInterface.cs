// Stand-in for LanleRex's DailyRewardsInterface (daily rewards package): the component on the
// "DailyReward" scene's canvas. The screen counts as open while it lives; currentDay is the streak day.
using UnityEngine;

namespace LanleRex
{
	public class DailyRewardsInterface : MonoBehaviour {
		public static DailyRewardsInterface instance;
		public static int currentDay;

		void Awake () {
			instance = this;
			RALVENIXGameConstants.isDailyRewardScreenOpen = true;
		}

		void OnDestroy () {
			RALVENIXGameConstants.isDailyRewardScreenOpen = false;
		}

		public void ActivateDailyRewardsCanvas () {
			gameObject.SetActive(true);
		}
	}
}
