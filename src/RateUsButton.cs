using System;
using UnityEngine;

public class RateUsButton : MonoBehaviour
{
	public RateUsButton()
	{
	}

	public void Start()
	{
		if (!GameConstants.dynamic_rateus)
		{
			if (UnityEngine.Object.FindObjectOfType<StarsRequired>() != null)
			{
				UnityEngine.Object.FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			UnityEngine.MonoBehaviour.print("here");
			base.gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetInt("AppRated") == 1)
		{
			if (UnityEngine.Object.FindObjectOfType<StarsRequired>() != null)
			{
				UnityEngine.Object.FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
			}
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
	}
}
