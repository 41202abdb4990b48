/*
 * Drives one on-screen indicator button that is paired with its opposite. A tap toggles this side:
 * turning on shows its child, switches the other side off and arms a 7-second auto-off, while
 * turning off clears it at once. Each change is mirrored to the VehicleControl and Cars components
 * of GameManager's current car, which are looked up on every call.
 */
using UnityEngine;

public class Blinkers : MonoBehaviour
{
	public Blinkers.BlinkerType myType;

	[HideInInspector]
	public bool blinkerOn;

	public Blinkers otherBlinker;

	public GameObject myChild;

	public void StartBlinker()
	{
		GAHelper.LogEvent("Indicators", "Tapped");
		VehicleControl vehicle = GameManager.gameManager.myCar.GetComponent<VehicleControl>();
		print(vehicle.name);
		Cars cars = GameManager.gameManager.myCar.GetComponent<Cars>();
		if (!this.myChild.activeSelf)
		{
			this.myChild.SetActive(true);
			// Only one side blinks at a time, and the other side's pending auto-off is cancelled
			// too so it cannot fire later.
			this.otherBlinker.StopBlinker();
			this.otherBlinker.CancelInvoke("StopBlinker");
			this.otherBlinker.blinkerOn = false;
			this.blinkerOn = true;
			// Re-arming restarts the 7-second window instead of stacking a second timer.
			CancelInvoke("StopBlinker");
			Invoke("StopBlinker", 7f);
			GAHelper.LogEvent("Blinkers", "Tapped");
			if (this.myType == Blinkers.BlinkerType.Right)
			{
				vehicle.StartRightBlinker(true);
				cars.StartBlinker();
				return;
			}
			if (this.myType == Blinkers.BlinkerType.Left)
			{
				vehicle.StartLeftBlinker(true);
				cars.StartBlinker();
			}
		}
		else
		{
			this.myChild.SetActive(false);
			this.blinkerOn = false;
			if (this.myType == Blinkers.BlinkerType.Right)
			{
				vehicle.StartRightBlinker(false);
				cars.StopBlinker();
				return;
			}
			if (this.myType == Blinkers.BlinkerType.Left)
			{
				vehicle.StartLeftBlinker(false);
				cars.StopBlinker();
			}
		}
	}

	public void StopBlinker()
	{
		VehicleControl vehicle = GameManager.gameManager.myCar.GetComponent<VehicleControl>();
		transform.GetChild(0).gameObject.SetActive(false);
		this.blinkerOn = false;
		Cars cars = GameManager.gameManager.myCar.GetComponent<Cars>();
		if (this.myType == Blinkers.BlinkerType.Right)
		{
			cars.StopBlinker();
			vehicle.StartRightBlinker(false);
			return;
		}
		if (this.myType == Blinkers.BlinkerType.Left)
		{
			cars.StopBlinker();
			vehicle.StartLeftBlinker(false);
		}
	}

	private void Start()
	{
	}

	private void UpdateBlinker()
	{
	}

	public enum BlinkerType
	{
		Left,
		Right
	}
}
