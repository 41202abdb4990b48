/*
 * Spawns one randomly chosen car prefab from Resources/CarsPrefab at this object's pose and
 * parents it to the ground, after moving the ground to a pose tuned for that car.
 */
using System;
using UnityEngine;

public class RandomizeCars : MonoBehaviour
{
	public Transform camPos;

	public Transform ground;

	private void Start()
	{
		// Integer Range excludes the upper bound, so this yields 0 to 3: Ambulance,
		// Dodge_Charger_Police, firetruck, or GazTiger for 3.
		int randomInt = UnityEngine.Random.Range(0, 4);
		string str = string.Empty;
		if (randomInt == 0)
		{
			str = "Ambulance";
			this.ground.localPosition = new Vector3(-3.18f, 2.040608f, -8.08f);
			this.ground.localEulerAngles = new Vector3(6.15272f, 11.22419f, 358.8557f);
		}
		else if (randomInt == 1)
		{
			str = "Dodge_Charger_Police";
			this.ground.localPosition = new Vector3(-4.11f, 3.160068f, -9.63f);
			this.ground.localEulerAngles = new Vector3(6.570489f, 11.57181f, 357.8578f);
		}
		else if (randomInt == 2)
		{
			str = "firetruck";
			this.ground.localPosition = new Vector3(-0.62f, 0.819f, -5.32f);
			this.ground.localEulerAngles = new Vector3(9.601f, 12.929f, 356.0132f);
		}
		else if (randomInt != 3)
		{
			if (randomInt == 4)
			{
				str = "GazTiger";
				this.ground.localPosition = new Vector3(-3.27f, 2.51f, -8.37f);
				this.ground.localEulerAngles = new Vector3(7.266f, 15.619f, 0f);
			}
			else if (randomInt == 5)
			{
				str = "Ford_Mustang_1969";
			}
			else if (randomInt == 6)
			{
				str = "Hummer_H3";
			}
			else if (randomInt == 7)
			{
				str = "Jeep_Wrangler_Rubicon";
			}
			else if (randomInt == 8)
			{
				str = "Lamborghini_Gallardo";
			}
			else if (randomInt == 9)
			{
				str = "Zonvord_Wraith";
			}
			else if (randomInt == 10)
			{
				str = "Nissan_370z";
			}
			else if (randomInt == 11)
			{
				str = "Nissan_GTR";
			}
			else if (randomInt == 12)
			{
				str = "Range_Rover";
			}
			else if (randomInt == 13)
			{
				str = "Toyota_GT86";
			}
			else
			{
				str = "Mercedes_AMG_SLS";
			}
		}
		else
		{
			// The value 3 lands in this branch because the chain above tests randomInt != 3.
			str = "GazTiger";
			this.ground.localPosition = new Vector3(-3.27f, 2.51f, -8.37f);
			this.ground.localEulerAngles = new Vector3(7.266f, 15.619f, 0f);
		}
		// The prefab name is appended to CarsPrefab/, giving CarsPrefab/firetruck for 2; the cast
		// expects the loaded asset to be a GameObject.
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(string.Concat("CarsPrefab/", str)), transform.position, transform.rotation);
		// Assigning the parent keeps the car's world position, so it stays where it spawned and
		// then moves with the ground.
		car.transform.parent = this.ground.transform;
	}

	private void Update()
	{
	}
}
