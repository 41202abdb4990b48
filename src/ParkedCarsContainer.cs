/*
 * Keeps the first instance alive across scene loads as a singleton and destroys any later
 * duplicate object when it awakes.
 */
using System;
using UnityEngine;

public class ParkedCarsContainer : MonoBehaviour
{
	public GameObject[] allCars;

	public static ParkedCarsContainer instance;

	private void Awake()
	{
		if (ParkedCarsContainer.instance == null)
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			ParkedCarsContainer.instance = this;
		}
		else if (ParkedCarsContainer.instance != this)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
