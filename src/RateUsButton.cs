/*
 * Hides the rate-us button, and any StarsRequired object, when dynamic rate-us is off or the
 * AppRated pref equals 1.
 */
using System;
using UnityEngine;

public class RateUsButton : MonoBehaviour
{
	public void Start()
	{
		if (!GameConstants.dynamic_rateus)
		{
			if (FindObjectOfType<StarsRequired>() != null)
			{
				FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			print("here");
			gameObject.SetActive(false);
		}
		// Checked separately, so either condition alone hides both objects.
		if (PlayerPrefs.GetInt("AppRated") == 1)
		{
			if (FindObjectOfType<StarsRequired>() != null)
			{
				FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			gameObject.SetActive(false);
		}
	}

	private void Update()
	{
	}
}
