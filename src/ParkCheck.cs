/*
 * One of several parking sensors under a MainParker, all sharing its checks counter: each car
 * collider that enters adds one and each that leaves subtracts one. Reaching 4 outside checkpoint
 * mode starts the full-park routine and polls speed every 0.1 s, setting noVelo when speed drops
 * below 0.4. In checkpoint mode a single contact is enough. The static count spans all sensors, so
 * only the first obstacle entry schedules the AI win 1.8 s later.
 */
using System.Collections;
using UnityEngine;

public class ParkCheck : MonoBehaviour
{
	private MainParker mp;

	private Rigidbody carBody;

	public static int count;

	public bool checkForAi;

	static ParkCheck()
	{
		ParkCheck.count = 0;
	}

	private IEnumerator _AIWon()
	{
		yield return new WaitForSeconds(1.8f);
		this.mp.AIwin();
		yield break;
	}

	private IEnumerator CheckVelo(Rigidbody carBody)
	{
		if (this.mp.checks == 4)
		{
			if (carBody.velocity.magnitude < 0.4f)
			{
				this.mp.noVelo = true;
			}
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(this.CheckVelo(carBody));
		}
		yield break;
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Car")
		{
			if (this.carBody == null)
			{
				this.carBody = c.gameObject.GetComponentInParent<Rigidbody>();
			}
			this.mp.checks++;
			if (this.mp.checks == 4 && !this.mp._checkpoint)
			{
				StartCoroutine(this.mp.fullParked());
				StopCoroutine("CheckVelo");
				StartCoroutine(this.CheckVelo(this.carBody));
				return;
			}
			if (this.mp.checks == 1 && this.mp._checkpoint)
			{
				StartCoroutine(this.mp.fullParked());
			}
		}
		else if (c.gameObject.tag == "Obstacles" && this.checkForAi)
		{
			ParkCheck.count = ParkCheck.count + 1;
			Debug.Log(string.Concat("entered AI:", ParkCheck.count));
			if (ParkCheck.count == 1)
			{
				StartCoroutine(this._AIWon());
			}
		}
	}

	private void OnTriggerExit(Collider c)
	{
		if (c.gameObject.tag == "Car")
		{
			this.mp.checks--;
		}
	}

	private void Start()
	{
		this.mp = gameObject.GetComponentInParent<MainParker>();
		ParkCheck.count = 0;
	}
}
