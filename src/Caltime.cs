/*
 * Computes a time score once at start from the best time and the damage taken, and writes it to
 * the log.
 */
using UnityEngine;

public class Caltime : MonoBehaviour {
	public int maxTimeInSeconds;
	int timeRemaining;
	public int currentDamage;
	public int besttime;

	// Use this for initialization
	void Start () {
		timeRemaining = maxTimeInSeconds - besttime;

		float result = 0.0f;
		int t = maxTimeInSeconds;
		int tCurr = maxTimeInSeconds - timeRemaining;
		int h = 3 - currentDamage;

		// tCurr reduces to besttime. Example: max 100, best 25 and damage 1 give (1 - 0.5) / 1.7 ≈
		// 0.29.
		result = (1.0f - Mathf.Sqrt((float)tCurr / (float)t)) / (1.0f + 0.35f * h);

		Debug.Log("ideal time:" + result);
	}
}
