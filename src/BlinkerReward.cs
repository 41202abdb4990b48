/*
 * Tracks which blinker a car has on while it is inside this trigger volume. On entry it latches
 * the first car's VehicleControl, found two parents above the collider, and shows a one-time
 * tutorial notice. While the car stays, it records left or right, and left wins if both are on. On
 * exit it clears the latch, but only for that same car.
 */
using UnityEngine;

public class BlinkerReward : MonoBehaviour
{
	[HideInInspector]
	public VehicleControl myCar;

	public bool rightBlinkerStarted;

	public bool leftBlinkerStarted;

	public bool isActive;

	/// <summary>
	/// Stored in player prefs and saved at once, so the notice appears once across sessions.
	/// </summary>
	public static bool blinkerTutorialComplete
	{
		get
		{
			return PlayerPrefsX.GetBool("blinkerTutorialComplete", false);
		}
		set
		{
			PlayerPrefsX.SetBool("blinkerTutorialComplete", value);
			PlayerPrefs.Save();
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (this.myCar == null && col.gameObject.tag == "Car")
		{
			if (!BlinkerReward.blinkerTutorialComplete)
			{
				UIManager.ui.ShowBlinkersNotification();
				BlinkerReward.blinkerTutorialComplete = true;
			}
			this.myCar = col.transform.parent.parent.GetComponent<VehicleControl>();
			this.isActive = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Car" && col.transform.parent.parent.GetComponent<VehicleControl>() == this.myCar)
		{
			this.myCar = null;
			this.isActive = false;
		}
	}

	private void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Car" && this.myCar != null)
		{
			if (this.myCar.isLeftBlinkerOn)
			{
				this.leftBlinkerStarted = true;
				this.rightBlinkerStarted = false;
				return;
			}
			if (this.myCar.isRightBlinkerOn)
			{
				this.leftBlinkerStarted = false;
				this.rightBlinkerStarted = true;
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
